// Stand-in for the Unity engine (not Unity's code): uGUI controls whose events hold persistent
// calls (target + method name + optional argument, called by reflection as inspector-wired events
// are), and an EventSystem that routes keys to the selected object.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
	public class UnityEventBase
	{
		List<(Object target, string method, object argument)> calls = new List<(Object, string, object)>();

		public void AddPersistentCall(Object target, string methodName, object argument = null)
		{
			calls.Add((target, methodName, argument));
		}

		internal void Invoke(object value)
		{
			foreach (var c in calls.ToList())
			{
				if (c.target) { Host.Call((Component)c.target, c.method, c.argument ?? value); }
			}
		}

		internal UnityEventBase Clone(Dictionary<Object, Object> map)
		{
			UnityEventBase copy = (UnityEventBase)Activator.CreateInstance(GetType());
			copy.calls = calls.Select(c => ((Object)Cloner.Copy(c.target, map), c.method, c.argument)).ToList();
			return copy;
		}
	}

	public class UnityEvent : UnityEventBase
	{
		public void Invoke() { Invoke(null); }
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Selectable : UIBehaviour
	{
		public bool interactable = true;
		internal bool Usable() { return interactable && enabled && gameObject.activeInHierarchy; }
	}

	public class Button : Selectable, ISubmitHandler, IPointerClickHandler
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		void Press()
		{
			if (Usable()) { onClick.Invoke(); }
		}
		public void OnSubmit(BaseEventData eventData) { Press(); }
		public void OnPointerClick(PointerEventData eventData) { Press(); }
	}

	public class Slider : Selectable
	{
		public class SliderEvent : UnityEventBase { }
		public SliderEvent onValueChanged = new SliderEvent();
		public float minValue;
		public float maxValue = 1f;
		public bool wholeNumbers;
		private float valueNow;

		public float value
		{
			get { return valueNow; }
			set
			{
				float v = Mathf.Clamp(wholeNumbers ? Mathf.Round(value) : value, minValue, maxValue);
				if (v == valueNow) { return; }
				valueNow = v;
				onValueChanged.Invoke(v);
			}
		}
	}

	public class Text : UIBehaviour
	{
		public string text = "";
		public Color color = Color.white;
	}

	/// <summary>Its value is written to its child "Text".</summary>
	public class InputField : Selectable
	{
		public string value
		{
			get { return transform.Find("Text").GetComponent<Text>().text; }
			set { transform.Find("Text").GetComponent<Text>().text = value; }
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour { }

	public class BaseEventData { }
	public class PointerEventData : BaseEventData { }
	public class AxisEventData : BaseEventData
	{
		public Vector2 moveVector;
	}

	public interface IEventSystemHandler { }
	public interface ISubmitHandler : IEventSystemHandler { void OnSubmit(BaseEventData eventData); }
	public interface ICancelHandler : IEventSystemHandler { void OnCancel(BaseEventData eventData); }
	public interface IMoveHandler : IEventSystemHandler { void OnMove(AxisEventData eventData); }
	public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

	/// <summary>The newest active one is current: the selected object gets OnSelect; return sends
	/// OnSubmit, an arrow key OnMove, escape OnCancel.</summary>
	public class EventSystem : UIBehaviour
	{
		GameObject selected;

		public static EventSystem current
		{
			get { return Host.components.OfType<EventSystem>().LastOrDefault(e => e.enabled && !e.pendingDestroy && e.gameObject.activeInHierarchy); }
		}

		public GameObject currentSelectedGameObject { get { return selected; } }

		/// <summary>
		/// Unity first sends OnDeselect to the old selection; this stub only sends OnSelect to the
		/// new one.
		/// </summary>
		public void SetSelectedGameObject(GameObject go)
		{
			selected = go;
			Execute<ISelectHandler>(go, h => h.OnSelect(new BaseEventData()));
		}

		/// <summary>
		/// Unlike Unity, where an input module reads the Submit, Cancel and axis inputs and repeats
		/// held moves, this stub reads return, escape and the arrow keys itself. It sends a move
		/// only on the frame a key goes down.
		/// </summary>
		void Update()
		{
			if (this != current || selected == null || !selected.activeInHierarchy) { return; }
			if (Input.GetKeyDown("return")) { Execute<ISubmitHandler>(selected, h => h.OnSubmit(new BaseEventData())); }
			if (Input.GetKeyDown("escape")) { Execute<ICancelHandler>(selected, h => h.OnCancel(new BaseEventData())); }
			Vector2 move = new Vector2((Input.GetKeyDown("right") ? 1 : 0) - (Input.GetKeyDown("left") ? 1 : 0), (Input.GetKeyDown("up") ? 1 : 0) - (Input.GetKeyDown("down") ? 1 : 0));
			if (move.x != 0 || move.y != 0) { Execute<IMoveHandler>(selected, h => h.OnMove(new AxisEventData { moveVector = move })); }
		}

		public static void Execute<T>(GameObject go, Action<T> call)
		{
			foreach (Component c in go.components.ToList())
			{
				if (!(c is T h) || (c is Behaviour b && !b.enabled)) { continue; }
				try { call(h); }
				catch (Exception e) { Host.Report(c, typeof(T).Name, e); }
			}
		}
	}
}
