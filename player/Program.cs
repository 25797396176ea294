// The start: does the host's part of the engine. It registers the two scenes, loads AKI_TITLE, runs
// frames and reads typed commands, one a line, from standard input or from a file given as argument.
//   dotnet run --project player -- [FILE] [--ranking URL] [--prefs FILE] [--platform windows|web|editor]
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program {

	/// <summary>
	/// Options are read left to right, and each of --ranking, --prefs and --platform takes the next
	/// argument. Any other argument becomes the command file, so with two files the later one is
	/// used. All options are applied before Commands.Start, so RankingUrl is already set when
	/// Common copies it into NetworkManager.strURL.
	/// </summary>
	public static void Main(string[] args){
		TextReader input = Console.In;
		for(int i = 0; i < args.Length; i++){
			switch(args[i]){
			case "--ranking": Scenes.RankingUrl = args[++i]; break;
			case "--prefs": PlayerPrefs.path = args[++i]; break;
			case "--platform": Application.platform = Commands.Platform(args[++i]); break;
			default: input = new StreamReader(args[i]); break;
			}
		}
		Commands.Start();
		string line;
		// Reading stops at the end of the input or as soon as Host.quit is set, for example by the
		// quit command; lines after that are never read.
		while(!Host.quit && (line = input.ReadLine()) != null){
			Commands.Execute(line);
		}
	}
}

/// <summary>The typed commands: press, hold, wait, click, select, type, gui, screen, quit.</summary>
public static class Commands {

	/// <summary>
	/// "web" maps to WindowsWebPlayer and "editor" to WindowsEditor; every other name, whether
	/// "windows" or a misspelling, maps to WindowsPlayer.
	/// </summary>
	public static RuntimePlatform Platform(string name){
		return name == "web" ? RuntimePlatform.WindowsWebPlayer : (name == "editor" ? RuntimePlatform.WindowsEditor : RuntimePlatform.WindowsPlayer);
	}

	// 新しい実行：シーンを登録してタイトルを読み込む
	public static void Start(){
		// The title is loaded only after both scenes are registered, so AKI_TITLE can be found by
		// its name.
		Host.Reset();
		Scenes.Register();
		Host.LoadLevel("AKI_TITLE");
	}

	/// <summary>
	/// Down keys are given only on the first frame and held keys on every frame. For example, hold
	/// z 3 gives frame 0 down {z} held {z}, then frames 1 and 2 down {} held {z}. The loop ends
	/// early once Host.quit is set.
	/// </summary>
	static void Frames(int count, string[] down, string[] held){
		for(int i = 0; i < count && !Host.quit; i++){
			Input.SetFrame(i == 0 ? down : new string[0], held);
			Host.Frame();
		}
	}

	public static void Execute(string line){
		// The line splits into at most three parts, and the third keeps the rest of the line with
		// its spaces, so "type inpName two words" types "two words". Blank lines and lines
		// starting with # do nothing.
		string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
		if(words.Length == 0 || words[0].StartsWith("#")){
			return;
		}
		// arg is empty when the command has no second word.
		string arg = words.Length > 1 ? words[1] : "";
		switch(words[0]){
		case "press":
			Frames(1, new[]{ arg }, new[]{ arg });
			return;
		case "hold":
			// The frame count is the third word, or 1 when it is absent; int.Parse throws if it is
			// not an integer.
			Frames(words.Length > 2 ? int.Parse(words[2]) : 1, new[]{ arg }, new[]{ arg });
			return;
		case "wait":
			// wait needs an integer count and runs that many frames with no key down or held.
			Frames(int.Parse(arg), new string[0], new string[0]);
			return;
		case "gui":
			// The label is cut from the trimmed line, not from words, so it keeps its inner
			// spaces: "gui scene偏光" presses "scene偏光".
			GUI.Press(line.Trim().Substring(4));
			Frames(1, new string[0], new string[0]);
			return;
		case "screen":
			Screen();
			return;
		case "quit":
			Host.quit = true;
			return;
		// These three leave the switch and share the object lookup below.
		case "click": case "select": case "type":
			break;
		default:
			Debug.Log("unknown command: " + line);
			return;
		}
		GameObject target = Named(arg);
		if(target == null){
			Debug.Log("no active object named " + arg);
			return;
		}
		if(words[0] == "click"){
			Button button = target.GetComponent<Button>();
			// An object with a Button gets a pointer click with empty event data. An object
			// without one, such as SceneMove, gets OnMouseUpAsButton sent to each of its
			// MonoBehaviours.
			if(button){
				button.OnPointerClick(new PointerEventData());
			}else{
				foreach(Component c in target.GetComponents<MonoBehaviour>()){ Host.Call(c, "OnMouseUpAsButton"); }
			}
		}else if(words[0] == "select"){
			EventSystem es = EventSystem.current;
			if(es){ es.SetSelectedGameObject(target); }
			else{ Debug.Log("no active EventSystem"); }
		}else{
			// The text is the whole rest of the line; with no third part the field is set to "".
			target.GetComponent<InputField>().value = words.Length > 2 ? words[2] : "";
		}
		// Each of click, select and type ends with one frame with no keys.
		Frames(1, new string[0], new string[0]);
	}

	// The newest active object of that name (or path ending).
	static GameObject Named(string name){
		// A match is an exact name or a path ending in "/" plus the given text, so
		// "cavOption/btnOK" tells it apart from other btnOK objects. Returns null when nothing
		// matches.
		return UnityEngine.Object.FindObjectsOfType(typeof(GameObject)).Cast<GameObject>()
			.LastOrDefault(go => go.name == name || PathOf(go).EndsWith("/" + name));
	}

	/// <summary>
	/// The path starts with "/" at the root, as in "/GUI/MenuManager", the same form
	/// GameObject.Find takes.
	/// </summary>
	static string PathOf(GameObject go){
		return (go.transform.parent == null ? "" : PathOf(go.transform.parent.gameObject)) + "/" + go.name;
	}

	// What the screen would show: each active object with its text, sprite, material or alpha.
	public static void Screen(){
		Debug.Log("== screen: " + Application.loadedLevelName + " ==");
		foreach(GameObject go in UnityEngine.Object.FindObjectsOfType(typeof(GameObject)).Cast<GameObject>()){
			string show = "";
			Text text = go.GetComponent<Text>();
			// Text is marked red when its green channel is below 0.5, so pure red (1,0,0) is
			// marked.
			if(text){ show += " text \"" + text.text + "\"" + (text.color.g < 0.5f ? " (red)" : ""); }
			TextMesh mesh = go.GetComponent<TextMesh>();
			if(mesh){ show += " text \"" + mesh.text + "\""; }
			Renderer r = go.GetComponent<Renderer>();
			// Disabled renderers are left out. A SpriteRenderer shows its sprite name and alpha;
			// any other renderer shows its material name and _Cutoff.
			if(r && r.enabled){
				SpriteRenderer sr = r as SpriteRenderer;
				show += sr ? " sprite " + (sr.sprite ? sr.sprite.name : "-") + " alpha " + sr.color.a.ToString("f2")
					: " material " + (r.material ? r.material.name + " cutoff " + r.material.GetFloat("_Cutoff").ToString("f2") : "-");
			}
			Slider slider = go.GetComponent<Slider>();
			if(slider){ show += " slider " + slider.value; }
			Button button = go.GetComponent<Button>();
			if(button){ show += button.interactable ? " button" : " button (off)"; }
			Animator anim = go.GetComponent<Animator>();
			if(anim && anim.trueBools.Count > 0){ show += " anim " + string.Join(",", anim.trueBools); }
			CameraFade fade = go.GetComponent<CameraFade>();
			if(fade){ show += " fade alpha " + fade.fadeColor.a.ToString("f2"); }
			// Objects with nothing to show are not printed.
			if(show != ""){ Debug.Log(PathOf(go) + ":" + show); }
		}
		GameObject menu = GameObject.Find("/GUI/MenuManager");
		if(menu){
			// Lists the children of MenuManager in transform order.
			Debug.Log("boxes: " + string.Join(", ", menu.transform.Cast<Transform>().Select(t => t.name)));
		}
		if(GUI.drawn.Count > 0){ Debug.Log("gui: " + string.Join(" | ", GUI.drawn)); }
	}
}
