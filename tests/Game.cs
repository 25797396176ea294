using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is global: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the game as the player does, with typed commands, PlayerPrefs in a temporary
/// file and the log captured.</summary>
public sealed class Game : IDisposable {
	readonly StringWriter log = new StringWriter();
	readonly TextWriter console = Console.Out;
	readonly string prefs = Path.GetTempFileName();

	public Game(string platform = "windows"){
		PlayerPrefs.path = prefs;
		Application.platform = Commands.Platform(platform);
		Console.SetOut(log);
		Commands.Start();
	}

	/// <summary>Runs the commands and returns what they printed.</summary>
	public string Do(params string[] lines){
		int at = log.GetStringBuilder().Length;
		foreach(string line in lines){
			Commands.Execute(line);
		}
		return log.ToString().Substring(at);
	}

	/// <summary>Calls the game's code directly and returns what it printed.</summary>
	public string Run(Action act){
		int at = log.GetStringBuilder().Length;
		act();
		return log.ToString().Substring(at);
	}

	/// <summary>A new run of the program on the same saved data.</summary>
	public void Restart(){ Commands.Start(); }

	public static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
	/// <summary>The names of the open boxes under /GUI/MenuManager.</summary>
	public static string[] Boxes(){
		return GameObject.Find("/GUI/MenuManager").transform.Cast<Transform>().Select(t => t.name).ToArray();
	}

	public static GameAdmin Admin { get { return Get<GameAdmin>("/GameAdmin"); } }

	/// <summary>Title menu open.</summary>
	public string ToTitleMenu(){ return Do("wait 30", "press return", "wait 40"); }

	/// <summary>The game scene loaded, in menu mode with the keyboard menu.</summary>
	public string ToGame(){ ToTitleMenu(); return Do("click btnStart", "wait 130"); }

	/// <summary>From the keyboard menu's Start row to main mode.</summary>
	public string Play(){ return Do("press down", "press down", "press down", "press down", "press z", "wait 121"); }

	/// <summary>A round cut short, then the result's Growth: the growth box open.</summary>
	public void ToGrowth(){
		ToGame();
		Play();
		EndRoundToGrowth();
	}

	/// <summary>From main mode: time up, the result, then its Growth.</summary>
	public void EndRoundToGrowth(){
		Admin.timLeftTime = 0f;
		Do("wait 185", "click btnGrowth", "wait 1");
	}

	public void Dispose(){
		Console.SetOut(console);
		File.Delete(prefs);
	}
}
