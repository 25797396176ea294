/*
 * Drives the result screen and the parts it leads to through the Game harness, which takes command
 * strings such as "click", "type", "hold" and "wait" and returns the log they produce. ToResult
 * puts a fresh game into result mode with a known hiscore of 21. Ranking launches the
 * RankingServer assembly as a separate dotnet process, so the test can read each submitted score
 * back from that process's standard output. The GuiScaler test writes Screen.width and
 * Screen.height directly and sets them to 1024x768 when it ends.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

/// <summary>What the result box leads to: score submission to the ranking stand-in, scene changes,
/// saved data, sounds; and the debug walker and GuiScaler.</summary>
public class ResultTests {

	/// <summary>
	/// Zeroing the current count and fixing the hiscore at 21 makes the submitted score
	/// predictable; the short wait lets result mode set up its boxes before any clicks.
	/// </summary>
	static void ToResult(Game g){
		g.ToGame();
		Game.Admin.intMomijiCount = 0;
		Game.Admin.intMomijiHiScore = 21;
		Game.Admin.SetGameMode(GameAdmin.enGAMEMODE.result);
		g.Do("wait 2");
	}

	// stubs/RankingServer on a free loopback port.
	static Process Ranking(out string url){
		// Binding to port 0 makes the OS pick a free port, and the listener is stopped at once so
		// the server process can bind that same port.
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		int port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		Process p = Process.Start(new ProcessStartInfo("dotnet", "\"" + typeof(RankingServer).Assembly.Location + "\" " + port) { RedirectStandardOutput = true });
		// The server's first output line is consumed here, so any later ReadLine in a test sees
		// only submission lines.
		p.StandardOutput.ReadLine();
		url = "http://127.0.0.1:" + port + "/";
		return p;
	}

	[Fact]
	public void ScoreIsNamedSentMarkedSavedAndASecondSubmitSaysAlreadySent(){
		Process server = Ranking(out string url);
		try{
			using(Game g = new Game()){
				ToResult(g);
				Game.Get<NetworkManager>("NetworkManager").strURL = url;
				// Submitting first opens the name box, and OK with a typed name stores the name
				// and moves on to the send box.
				g.Do("click btnSubmit", "wait 40");
				Assert.Equal(new[]{ "cavName(Clone)" }, Game.Boxes());
				g.Do("type inpName Tester", "click btnOK", "wait 40");
				Assert.Equal("Tester", Game.Admin.strPlayerName);
				Assert.Equal(new[]{ "cavSend(Clone)" }, Game.Boxes());
				g.Do("click btnSend", "wait 40");
				// The server prints the rank, the score, the name and the mode; 21 is the hiscore
				// set in ToResult.
				Assert.Equal("1. 21 Tester (mode 0)", server.StandardOutput.ReadLine());
				// A successful send marks the score as sent both on the admin object and in
				// PlayerPrefs.
				Assert.Equal(1, Game.Admin.flgHiScore);
				Assert.Equal(1, PlayerPrefs.GetInt("flgHiScore"));
				Assert.Equal(new[]{ "cavResult(Clone)", "cavSent(Clone)" }, Game.Boxes());
				g.Do("click btnOK", "wait 1");
				Assert.Equal(new[]{ "cavResult(Clone)" }, Game.Boxes());
				// Once the score is marked sent, Submit opens the already-sent box instead of the
				// name box.
				g.Do("click btnSubmit", "wait 1");
				Assert.Equal(new[]{ "cavResult(Clone)", "cavAlreadySent(Clone)" }, Game.Boxes());
			}
		}finally{
			// Killing the server in finally stops the process from outliving a failed assertion.
			server.Kill();
		}
	}

	[Fact]
	public void SendingWithNoServerLeavesTheScoreUnsent(){
		using(Game g = new Game()){
			ToResult(g);
			// Nothing listens on this loopback port, so the direct call and the clicked send are
			// both expected to fail.
			Game.Get<NetworkManager>("NetworkManager").strURL = "http://127.0.0.1:9/";
			Assert.Equal(0, Game.Get<NetworkManager>("NetworkManager").SendHiScore(21, "x", 0));
			g.Do("click btnSubmit", "wait 40", "click btnOK", "wait 40", "click btnSend", "wait 1");
			Assert.Equal(0, Game.Admin.flgHiScore);
		}
	}

	[Fact]
	public void CancelGoesBackToTheResultAndGrowthOpensTheGrowthBox(){
		using(Game g = new Game()){
			ToResult(g);
			g.Do("click btnSubmit", "wait 40", "click btnCancel", "wait 40");
			Assert.Equal(new[]{ "cavResult(Clone)" }, Game.Boxes());
			g.Do("click btnSubmit", "wait 40", "click btnOK", "wait 40", "click btnCancel", "wait 40");
			Assert.Equal(new[]{ "cavResult(Clone)" }, Game.Boxes());
			g.Do("click btnGrowth", "wait 1");
			Assert.Equal(new[]{ "cavResult(Clone)", "cavGrowth(Clone)0" }, Game.Boxes());
		}
	}

	[Fact]
	public void RetryFadesWithCameraFadeThenReloadsAndTitleGoesBack(){
		using(Game g = new Game()){
			ToResult(g);
			GameAdmin first = Game.Admin;
			// After 75 steps the fade is only part done and the old admin object is still in
			// place, so the scene has not reloaded yet.
			g.Do("click btnRetry", "wait 75");
			Assert.InRange(Game.Get<CameraFade>("btnRetry").fadeColor.a, 0.4f, 0.7f);
			Assert.Same(first, Game.Admin);
			g.Do("wait 20");
			GameAdmin second = Game.Admin;
			Assert.NotSame(first, second);
			Assert.Equal("AKI", Application.loadedLevelName);
			second.SetGameMode(GameAdmin.enGAMEMODE.result);
			g.Do("wait 2");
			// ResetScene is called directly, apart from any click, and is expected to load level
			// index 1 with a new admin object.
			g.Run(Game.Get<MenuAction>("btnTitle").ResetScene);
			g.Do("wait 1");
			Assert.NotSame(second, Game.Admin);
			Assert.Equal(1, Application.loadedLevel);
			Game.Admin.SetGameMode(GameAdmin.enGAMEMODE.result);
			g.Do("wait 2", "click btnTitle", "wait 62");
			Assert.Equal("AKI_TITLE", Application.loadedLevelName);
		}
	}

	[Fact]
	public void SavedDataIsLoadedAgainAfterARestart(){
		using(Game g = new Game()){
			GameAdmin a = Game.Admin;
			// Each field gets a different value, so a save and load that swapped two fields would
			// fail; -1 for SE is the stored form of a zero volume.
			a.intMomijiTotal = 77; a.intMomijiHiScore = 30; a.flgHiScore = 1; a.intMenuMaxLv = 4; a.intMenuLv = 3;
			a.intMenuSpeed = 5; a.intMenuJump = 6; a.intMenuScale = 7; a.intAudioSE = -1; a.intAudioBGM = 9;
			a.strPlayerName = "もやじ";
			a.DataSave();
			g.Restart();
			g.Do("wait 1");
			a = Game.Admin;
			Assert.Equal(new[]{ 77, 30, 1, 4, 3, 5, 6, 7, -1, 9 }, new[]{ a.intMomijiTotal, a.intMomijiHiScore, a.flgHiScore,
				a.intMenuMaxLv, a.intMenuLv, a.intMenuSpeed, a.intMenuJump, a.intMenuScale, a.intAudioSE, a.intAudioBGM });
			Assert.Equal("もやじ", a.strPlayerName);
		}
	}

	[Fact]
	public void SoundQueuePlaysEachClipOnceAFrameAndLeavesTheLast(){
		using(Game g = new Game()){
			g.Do("wait 1");
			SoundManager sm = Game.Get<SoundManager>("/GameAdmin/SoundManager");
			AudioClip a = new AudioClip { name = "se_a" }, b = new AudioClip { name = "se_b" };
			// A clip is accepted once per frame: queuing it again in the same frame returns false,
			// but a different clip is still accepted.
			Assert.True(sm.PlayAudio_ready(a));
			Assert.False(sm.PlayAudio_ready(a));
			Assert.True(sm.PlayAudio_ready(b));
			string log = g.Do("wait 1");
			// Split gives one more piece than there are matches, so this checks that se_a played
			// exactly once.
			Assert.Equal(1, log.Split("Play: se_a").Length - 1);
			Assert.True(log.IndexOf("Play: se_a") < log.IndexOf("Play: se_b"));
			Assert.Same(b, sm.GetComponent<AudioSource>().clip);
			// After the frame has played, the queue accepts the same clip again.
			Assert.True(sm.PlayAudio_ready(a));
		}
	}

	[Fact]
	public void ButtonsSoundThroughEachOfTheirSoundMethods(){
		using(Game g = new Game()){
			g.ToTitleMenu();
			Assert.Contains("Play: se_submit on btnRanking", g.Do("click btnRanking"));
			g.Do("click btnStart", "wait 130");
			Game.Admin.SetGameMode(GameAdmin.enGAMEMODE.result);
			g.Do("wait 2");
			Assert.Contains("Play: se_submit on btnTweet", g.Do("click btnTweet"));
			// The growth click must sound without any exception in the log.
			string log = g.Do("click btnGrowth");
			Assert.Contains("Play: se_submit on btnGrowth", log);
			Assert.DoesNotContain("Exception", log);
			Assert.Contains("Play: se_submit on btnStart", g.Do("wait 1", "click btnStart"));
		}
	}

	[Fact]
	public void DebugWalkerMovesTurnsAndRunsAndSceneMoveLogsAClick(){
		using(Game g = new Game()){
			g.ToGame();
			Transform walker = GameObject.Find("wallYuka").transform;
			Vector3 start = walker.position;
			g.Do("hold up 10");
			// Ten steps of holding up move the walker 0.1 along z, 0.01 per step.
			Assert.Equal(start.z + 0.1f, walker.position.z, 3);
			Assert.True(walker.GetComponent<Animator>().GetBool("is_running"));
			// Holding right turns the walker to face +x, and once the key is released it stops
			// running.
			g.Do("hold right 9", "wait 1");
			Assert.False(walker.GetComponent<Animator>().GetBool("is_running"));
			Assert.Equal(1f, walker.forward.x, 3);
			string log = g.Do("click SceneMove");
			Assert.Contains("クリックしたよ", log);
			Assert.Contains("Now scene is AKI", log);
		}
	}

	[Fact]
	public void GuiScalerFitsTheLayoutBetweenBars(){
		Screen.width = 1080; Screen.height = 1920;
		GuiScaler tall = new GuiScaler(640, 960);
		// On a 1080x1920 screen the scale is min(1080/640, 1920/960) = 1.6875, so 960 tall becomes
		// 1620 with (1920-1620)/2 = 150 bars above and below; the half rect halves each value.
		Near(new Rect(0, 150, 1080, 1620), tall.GetRect(0, 0, 640, 960));
		Near(new Rect(0, 75, 540, 810), tall.GetRectHalf(new Rect(0, 0, 640, 960)));
		Screen.width = 1920; Screen.height = 1080;
		// On a 1920x1080 screen the scale is min(3, 1.125) = 1.125, so the width becomes 720 with
		// (1920-720)/2 = 600 bars at the sides.
		Near(new Rect(600, 0, 720, 1080), new GuiScaler(640, 960).GetRect(new Rect(0, 0, 640, 960)));
		Near(new Rect(150, 0, 1620, 1080), new GuiScaler(640, 960, true).GetRect(0, 0, 960, 640));
		Screen.width = 1024; Screen.height = 768;
	}

	static void Near(Rect want, Rect got){
		// Values are compared within 0.01 because the scaling is done in floats.
		Assert.Equal(new[]{ want.x, want.y, want.width, want.height }, new[]{ got.x, got.y, got.width, got.height }, (a, b) => Math.Abs(a - b) < 0.01f);
	}
}
