// Stand-in for the Unity engine (not Unity's code): time, input fed by the start, the
// application, the log, saved preferences and web requests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>
		/// Always one sixtieth of a second here, so game time moves in fixed steps per frame,
		/// unlike Unity, where this is the measured length of the last frame.
		/// </summary>
		public static float deltaTime { get { return 1f / 60f; } }
		public static float time { get; internal set; }
	}

	public enum KeyCode { X }

	public static class Input
	{
		static HashSet<string> down = new HashSet<string>();
		internal static string[] held = new string[0];

		/// <summary>The start's part: keys pressed this frame and keys held.</summary>
		public static void SetFrame(IEnumerable<string> keysDown, IEnumerable<string> keysHeld)
		{
			down = new HashSet<string>(keysDown);
			held = keysHeld.Union(down).ToArray();
		}

		public static bool GetKeyDown(string name) { return down.Contains(name); }
		public static bool GetKeyDown(KeyCode key) { return GetKeyDown(key.ToString().ToLower()); }
		public static bool GetKey(string name) { return held.Contains(name); }
		public static bool GetButtonDown(string buttonName) { return buttonName == "Submit" && GetKeyDown("return"); }

		public static float GetAxis(string axisName)
		{
			if (axisName != "Horizontal") { return 0f; }
			return (GetKey("right") ? 1f : 0f) - (GetKey("left") ? 1f : 0f);
		}
	}

	public enum RuntimePlatform { WindowsEditor, WindowsPlayer, WindowsWebPlayer }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
		public static string loadedLevelName { get; internal set; }
		public static int loadedLevel { get { return Host.levels.IndexOf(loadedLevelName); } }
		public static void LoadLevel(string name) { Host.pendingLevel = name; }
		public static void LoadLevel(int index) { LoadLevel(Host.levels[index]); }
		/// <summary>
		/// Only logs the URL in this stub, unlike Unity, which opens it in the system browser.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
		public static void ExternalEval(string script) { Debug.Log("ExternalEval: " + script); }
		public static void Quit()
		{
			Debug.Log("Application.Quit");
			Host.quit = true;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Out.WriteLine(message); }
	}

	public static class Resources
	{
		/// <summary>
		/// Does nothing in this stub, unlike Unity, which frees assets that nothing references any
		/// more.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;
	}

	/// <summary>Kept in a file (path settable), written at every change, so data survives a restart.</summary>
	public static class PlayerPrefs
	{
		static string file = "aki.prefs";
		static Dictionary<string, string> values;

		public static string path
		{
			get { return file; }
			set { file = value; values = null; }
		}

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (File.Exists(file))
					{
						foreach (string line in File.ReadAllLines(file).Where(l => l.Contains('\t')))
						{
							values[line.Substring(0, line.IndexOf('\t'))] = line.Substring(line.IndexOf('\t') + 1);
						}
					}
				}
				return values;
			}
		}

		/// <summary>
		/// Line breaks inside a value are written as spaces, so such a string comes back changed
		/// after a reload, unlike Unity, which returns the string as it was set.
		/// </summary>
		static void Write() { File.WriteAllLines(file, Values.Select(p => p.Key + "\t" + p.Value.Replace("\n", " "))); }

		public static int GetInt(string key, int defaultValue = 0)
		{
			return Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
		}
		public static string GetString(string key, string defaultValue = "")
		{
			return Values.TryGetValue(key, out string v) ? v : defaultValue;
		}
		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
		public static void SetString(string key, string value)
		{
			Values[key] = value;
			Write();
		}
		public static void DeleteAll()
		{
			Values.Clear();
			Write();
		}
	}

	public class WWWForm
	{
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
	}

	/// <summary>A real HTTP request; with a form it is a POST of that form.</summary>
	public class WWW
	{
		readonly Task<(string text, string error)> task;

		public WWW(string url, WWWForm form)
		{
			task = Task.Run(async () =>
			{
				try
				{
					using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
					{
						HttpResponseMessage r = await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
						string body = await r.Content.ReadAsStringAsync();
						return (body, r.IsSuccessStatusCode ? null : (int)r.StatusCode + " " + r.ReasonPhrase);
					}
				}
				catch (Exception e) { return ((string)null, e.Message); }
			});
		}

		public bool isDone { get { return task.IsCompleted; } }
		public string error { get { return isDone ? task.Result.error : null; } }
		public string text { get { return isDone ? task.Result.text : ""; } }

		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
	}
}
