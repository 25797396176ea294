// Stand-in for the Unity engine (not Unity's code): drawing, sound, animation and OnGUI keep their
// state and draw or sound nothing; a played clip is printed. Art and clips are named placeholders.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Sprite : Object { }
	public class AudioClip : Object { }

	public class Material : Object
	{
		List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
		void Set(string key, object v)
		{
			props.RemoveAll(p => p.Key == key);
			props.Add(new KeyValuePair<string, object>(key, v));
		}
		public void SetFloat(string propertyName, float value) { Set(propertyName, value); }
		public void SetTexture(string propertyName, Texture texture) { Set(propertyName, texture); }
		public float GetFloat(string propertyName) { return props.Where(p => p.Key == propertyName).Select(p => (float)p.Value).FirstOrDefault(); }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class Camera : Behaviour { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		private float volumeValue = 1f;
		public float volume
		{
			get { return volumeValue; }
			set { volumeValue = Mathf.Clamp01(value); }
		}

		public void Play() { Debug.Log("Play: " + (clip ? clip.name : "(no clip)") + " on " + name + " at volume " + volume); }
		public void PlayOneShot(AudioClip oneShot) { Debug.Log("PlayOneShot: " + (oneShot ? oneShot.name : "(no clip)") + " on " + name); }
		/// <summary>
		/// Does nothing in this stub, while Unity's Stop halts the clip that is playing.
		/// </summary>
		public void Stop() { }
	}

	/// <summary>Bools by name. The start may give it clip events: when a bool turns true, after a
	/// delay a message goes to its GameObject, as an animation clip's event does.</summary>
	public class Animator : Behaviour
	{
		public List<string> trueBools = new List<string>();
		List<(string boolName, float delay, string message)> clipEvents = new List<(string, float, string)>();

		public void AddClipEvent(string boolName, float delay, string message) { clipEvents.Add((boolName, delay, message)); }

		public bool GetBool(string name) { return trueBools.Contains(name); }

		public void SetBool(string name, bool value)
		{
			bool was = GetBool(name);
			trueBools.Remove(name);
			if (!value) { return; }
			trueBools.Add(name);
			if (was) { return; }
			foreach (var e in clipEvents.Where(e => e.boolName == name))
			{
				Host.Schedule(e.delay, this, () => gameObject.SendMessage(e.message, SendMessageOptions.DontRequireReceiver));
			}
		}
	}

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public int fontSize;
		public GUIStyleState normal;
	}

	public class GUILayoutOption { }

	/// <summary>A button returns true once for the label that the start pressed.</summary>
	public static class GUI
	{
		static string pressed;
		static List<string> drawing = new List<string>();
		public static List<string> drawn = new List<string>();

		public static void Press(string label) { pressed = label; }
		internal static void BeginFrame() { drawing = new List<string>(); }
		internal static void EndFrame()
		{
			drawn = drawing;
			pressed = null;
		}

		internal static bool Draw(string label)
		{
			drawing.Add(label);
			if (label != pressed) { return false; }
			pressed = null;
			return true;
		}

		/// <summary>
		/// The position is ignored here, so only the label decides whether the button counts as
		/// pressed; Unity instead tests the click against the rectangle.
		/// </summary>
		public static bool Button(Rect position, string text) { return Draw(text); }
	}

	public static class GUILayout
	{
		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Draw(text); }
		public static void Label(string text, params GUILayoutOption[] options) { GUI.Draw(text); }
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		/// <summary>
		/// Returns the value it was given unchanged, so the slider never moves in this stub, unlike
		/// Unity, where it returns the value the user drags to.
		/// </summary>
		public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options)
		{
			GUI.Draw("slider " + value);
			return value;
		}
	}
}
