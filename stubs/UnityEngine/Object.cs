// Stand-in for the Unity engine (not Unity's code): Object, GameObject, Component, Behaviour and
// MonoBehaviour with the lifecycle that the game's scripts rely on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;
		internal bool pendingDestroy;

		public static bool operator ==(Object a, Object b)
		{
			bool an = ReferenceEquals(a, null) || a.destroyed;
			bool bn = ReferenceEquals(b, null) || b.destroyed;
			if (an || bn) { return an && bn; }
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be copied here: a component passed as original leaves go null
			// and fails, unlike Unity, which copies the component's whole object and returns the
			// copied component.
			GameObject go = original as GameObject;
			GameObject copy = Cloner.Clone(go);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.name = go.name + "(Clone)";
			if (!Host.loading) { Host.Activate(copy); }
			return copy;
		}

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (obj == null) { return; }
			if (t <= 0f) { Host.MarkDestroy(obj); }
			else { Host.Schedule(t, null, () => Host.MarkDestroy(obj)); }
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			// For a child object the root is kept instead, unlike Unity, which warns and only
			// keeps root objects.
			go.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }

		public static Object[] FindObjectsOfType(Type type)
		{
			IEnumerable<Object> all = type == typeof(GameObject) ? Host.objects.Cast<Object>() : Host.components;
			return all.Where(o => type.IsInstanceOfType(o) && !o.destroyed && !o.pendingDestroy && (o as GameObject ?? ((Component)o).gameObject).activeInHierarchy).ToArray();
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool activeSelfFlag = true;
		internal bool keepOnLoad;
		internal List<Component> components = new List<Component>();
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Host.objects.Add(this);
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			Host.components.Add(c);
		}

		public bool activeSelf { get { return activeSelfFlag; } }
		public bool activeInHierarchy
		{
			get { return !destroyed && activeSelfFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (activeSelfFlag == value) { return; }
			bool was = activeInHierarchy;
			if (!value) { Host.Deactivate(this); }
			activeSelfFlag = value;
			if (value && !was && activeInHierarchy && !Host.loading) { Host.Activate(this); }
		}

		public void SetActiveRecursively(bool state)
		{
			foreach (Transform t in transform.children.ToList()) { t.gameObject.SetActiveRecursively(state); }
			SetActive(state);
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
		}

		public T[] GetComponents<T>() where T : Component { return components.OfType<T>().Where(c => !c.destroyed).ToArray(); }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			// RequireComponent attributes are ignored here, so required components are not added
			// along with this one, unlike Unity, which adds them first.
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (!Host.loading && activeInHierarchy) { Host.Wake(c); }
			return c;
		}

		public void SendMessage(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool found = false;
			foreach (Component c in components.ToList())
			{
				if (c is MonoBehaviour && !c.destroyed) { found |= Host.Call(c, methodName); }
			}
			if (!found && options == SendMessageOptions.RequireReceiver) { Debug.Log("SendMessage " + methodName + " has no receiver on " + name); }
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Host.objects)
			{
				if (!go.activeInHierarchy) { continue; }
				string path = go.transform.Path();
				if (name.StartsWith("/") ? path == name : (name.Contains("/") ? path.EndsWith("/" + name) : go.name == name)) { return go; }
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// Any tag string is accepted and an unknown tag gives null in this stub, unlike Unity,
			// which throws for a tag that is not defined.
			return Host.objects.FirstOrDefault(go => go.activeInHierarchy && go.tag == tag);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public ConstantForce constantForce { get { return GetComponent<ConstantForce>(); } }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		internal bool awoken, started;
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
	}

	public class Behaviour : Component
	{
		private bool enabledFlag = true;
		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (enabledFlag == value) { return; }
				enabledFlag = value;
				if (awoken && gameObject.activeInHierarchy && !destroyed) { Host.SendEnable(this, value); }
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time)
		{
			Host.Schedule(time, this, () => Host.Call(this, methodName));
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Host.StartCoroutine(this, routine);
			// Always returns null here, unlike Unity, whose Coroutine can be yielded to wait for
			// the routine or passed to StopCoroutine.
			return null;
		}
	}

	public class Coroutine { }

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)]
	public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

	// Copies a GameObject tree as Instantiate does: every field of every component, with references
	// into the copied tree (also inside arrays, lists and events) pointing at the copies.
	internal static class Cloner
	{
		internal static GameObject Clone(GameObject src)
		{
			var map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(src, null, map);
			foreach (var pair in map.ToList())
			{
				if (pair.Key is Component && !(pair.Key is Transform)) { CopyFields(pair.Key, pair.Value, map); }
			}
			return copy;
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name);
			go.tag = src.tag;
			go.activeSelfFlag = src.activeSelfFlag;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.SetParentLocal(parent);
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) { continue; }
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(n);
				map[c] = n;
			}
			foreach (Transform child in src.transform.children) { CopyTree(child.gameObject, go.transform, map); }
			return go;
		}

		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					f.SetValue(to, Copy(f.GetValue(from), map));
				}
			}
		}

		internal static object Copy(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) { return map.TryGetValue(o, out Object m) ? m : o; }
			if (v is Array a)
			{
				Array n = (Array)a.Clone();
				for (int i = 0; i < n.Length; i++) { n.SetValue(Copy(a.GetValue(i), map), i); }
				return n;
			}
			if (v is IList l && v.GetType().IsGenericType)
			{
				IList n = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in l) { n.Add(Copy(e, map)); }
				return n;
			}
			if (v is Events.UnityEventBase e2) { return e2.Clone(map); }
			return v;
		}
	}
}
