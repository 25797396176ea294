// Stand-in for the Unity engine (not Unity's code): the host's part. It keeps the objects, sends
// the lifecycle messages by reflection, runs one frame at a time and loads the scenes that the
// start registers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Component> components = new List<Component>();
		internal static bool loading;
		internal static string pendingLevel;
		internal static readonly List<string> levels = new List<string>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static List<(float due, Object owner, Action act)> timers = new List<(float, Object, Action)>();
		static List<(MonoBehaviour owner, IEnumerator routine, float resume)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
		static List<Object> doomed = new List<Object>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>True once a script called Application.Quit.</summary>
		public static bool quit;

		public static void AddScene(string name, Action build)
		{
			if (!builders.ContainsKey(name)) { levels.Add(name); }
			builders[name] = build;
		}

		/// <summary>Forgets every object, timer and the clock: a new run of the program.</summary>
		public static void Reset()
		{
			foreach (Component c in components) { c.destroyed = true; }
			foreach (GameObject go in objects) { go.destroyed = true; }
			objects = new List<GameObject>();
			components = new List<Component>();
			timers = new List<(float, Object, Action)>();
			routines = new List<(MonoBehaviour, IEnumerator, float)>();
			doomed = new List<Object>();
			pendingLevel = null;
			quit = false;
			Time.time = 0f;
			Input.SetFrame(new string[0], new string[0]);
		}

		/// <summary>Loads a registered scene now, as the player does at its start.</summary>
		public static void LoadLevel(string name)
		{
			foreach (GameObject go in objects.Where(o => o.transform.parent == null && !o.keepOnLoad).ToList()) { DestroyNow(go); }
			Application.loadedLevelName = name;
			int mark = objects.Count;
			loading = true;
			try { builders[name](); }
			finally { loading = false; }
			foreach (GameObject go in objects.Skip(mark).Where(o => o.transform.parent == null).ToList()) { Activate(go); }
		}

		public static void Frame()
		{
			Time.time += Time.deltaTime;
			foreach (Component c in components.ToList())
			{
				if (c is MonoBehaviour mb && c.awoken && !c.started && Runs(mb))
				{
					c.started = true;
					if (CallRet(c, "Start", null, out object r) && r is IEnumerator e) { StartCoroutine(mb, e); }
				}
			}
			// Only Update and OnGUI are sent each frame; Unity also sends FixedUpdate and
			// LateUpdate, which scripts never receive here.
			ForEachRunning("Update");
			// Physics advances exactly once per frame, after Update, unlike Unity, which steps
			// physics on its own fixed timestep before Update.
			Physics.Step();
			RunDue();
			FlushDestroys();
			GUI.BeginFrame();
			ForEachRunning("OnGUI");
			GUI.EndFrame();
			FlushDestroys();
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				LoadLevel(level);
			}
			Input.SetFrame(new string[0], Input.held);
		}

		static bool Runs(MonoBehaviour mb)
		{
			return mb.enabled && !mb.destroyed && !mb.pendingDestroy && mb.gameObject.activeInHierarchy;
		}

		static void ForEachRunning(string message)
		{
			foreach (Component c in components.ToList())
			{
				if (c is MonoBehaviour mb && c.started && Runs(mb)) { Call(c, message); }
			}
		}

		static void RunDue()
		{
			foreach (var t in timers.Where(t => t.due <= Time.time + 1e-4f).OrderBy(t => t.due).ToList())
			{
				timers.Remove(t);
				if (t.owner == null && !ReferenceEquals(t.owner, null)) { continue; }
				t.act();
			}
			foreach (var r in routines.ToList())
			{
				if (r.resume > Time.time + 1e-4f) { continue; }
				routines.Remove(r);
				// A coroutine whose script has only been disabled is dropped here, unlike Unity,
				// where disabling the script leaves its coroutines running and only deactivating
				// or destroying the object stops them.
				if (Runs(r.owner)) { StartCoroutine(r.owner, r.routine); }
			}
		}

		internal static void Schedule(float delay, Object owner, Action act)
		{
			timers.Add((Time.time + delay, owner, act));
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			bool more;
			try { more = routine.MoveNext(); }
			catch (Exception e) { Report(owner, "coroutine", e); return; }
			if (!more) { return; }
			// Any yielded value other than WaitForSeconds resumes one frame later, so yielding a
			// nested IEnumerator or a Coroutine does not wait for it as Unity does.
			WaitForSeconds w = routine.Current as WaitForSeconds;
			routines.Add((owner, routine, Time.time + (w == null ? Time.deltaTime : w.seconds)));
		}

		// Awake and OnEnable for every object of a tree that is active in the hierarchy.
		internal static void Activate(GameObject go)
		{
			if (!go.activeInHierarchy) { return; }
			foreach (Component c in go.components.ToList()) { Wake(c); }
			foreach (Transform child in go.transform.children.ToList()) { Activate(child.gameObject); }
		}

		internal static void Wake(Component c)
		{
			if (c.destroyed || !c.gameObject.activeInHierarchy) { return; }
			if (!c.awoken)
			{
				c.awoken = true;
				Call(c, "Awake");
			}
			if (c is Behaviour b && b.enabled && !c.pendingDestroy) { SendEnable(b, true); }
		}

		internal static void Deactivate(GameObject go)
		{
			if (!go.activeInHierarchy) { return; }
			foreach (Transform child in go.transform.children.ToList()) { Deactivate(child.gameObject); }
			foreach (Component c in go.components.ToList())
			{
				if (c is Behaviour b && b.enabled && c.awoken) { SendEnable(b, false); }
			}
		}

		internal static void SendEnable(Behaviour b, bool on)
		{
			Call(b, on ? "OnEnable" : "OnDisable");
		}

		internal static void MarkDestroy(Object obj)
		{
			if (obj.destroyed) { return; }
			obj.pendingDestroy = true;
			if (obj is GameObject go)
			{
				foreach (Component c in go.components) { c.pendingDestroy = true; }
				foreach (Transform child in go.transform.children) { MarkDestroy(child.gameObject); }
			}
			doomed.Add(obj);
		}

		static void FlushDestroys()
		{
			while (doomed.Count > 0)
			{
				Object o = doomed[0];
				doomed.RemoveAt(0);
				if (o is GameObject go) { DestroyNow(go); }
				else if (o is Component c && !c.destroyed) { DestroyComponent(c); }
			}
		}

		static void DestroyNow(GameObject go)
		{
			if (go.destroyed) { return; }
			foreach (Transform child in go.transform.children.ToList()) { DestroyNow(child.gameObject); }
			foreach (Component c in go.components.ToList()) { DestroyComponent(c); }
			go.transform.SetParentLocal(null);
			go.destroyed = true;
			objects.Remove(go);
		}

		static void DestroyComponent(Component c)
		{
			if (c is Behaviour b && b.enabled && c.awoken && c.gameObject.activeInHierarchy) { SendEnable(b, false); }
			if (c.awoken) { Call(c, "OnDestroy"); }
			c.destroyed = true;
			c.gameObject.components.Remove(c);
			components.Remove(c);
		}

		/// <summary>Calls a script's message by name, private ones too, as the engine does.</summary>
		public static bool Call(Component c, string message, object arg = null)
		{
			return CallRet(c, message, arg, out _);
		}

		static bool CallRet(Component c, string message, object arg, out object result)
		{
			result = null;
			MethodInfo m = Method(c.GetType(), message);
			if (m == null) { return false; }
			try { result = m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { Report(c, message, e.InnerException); }
			return true;
		}

		internal static MethodInfo Method(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found)) { return found; }
			MethodInfo m = null;
			for (Type t = type; t != null && m == null; t = t.BaseType)
			{
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1)
					.OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			}
			methods[(type, name)] = m;
			return m;
		}

		// A script's exception is printed and the frame goes on, as in the engine.
		internal static void Report(Object o, string where, Exception e)
		{
			Debug.Log("Exception in " + o.name + "." + where + ": " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}
	}
}
