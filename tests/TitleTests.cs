/*
 * Exercises the title scene through the Game harness: the any-key box, the options and reset
 * dialogs, quitting, the platform-specific buttons, the ranking link, fades between scenes, the
 * debug GUI and the falling leaves. Each test sends input as command strings, then checks the open
 * boxes, the admin fields, PlayerPrefs, Animator flags or the returned log. Game can be built with
 * a platform name such as "web" or "editor" to check which buttons remain.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The title scene: boxes, options, reset, quit, ranking page, fades and the debug GUI.</summary>
public class TitleTests {

	[Fact]
	public void SubmitOnAnyKeyBoxOpensTitleMenuAndTheBoxRemovesItself(){
		using(Game g = new Game()){
			// After 30 steps the any-key box accepts submit: it opens the title menu, sets its own
			// Fadeout flag, and has removed itself 40 steps later.
			g.Do("wait 30", "press return", "wait 1");
			Assert.Equal(new[]{ "cavAnyKey(Clone)0", "cavTitle(Clone)" }, Game.Boxes());
			Assert.True(Game.Get<Animator>("cavAnyKey(Clone)0").GetBool("Fadeout"));
			g.Do("wait 40");
			Assert.Equal(new[]{ "cavTitle(Clone)" }, Game.Boxes());
		}
	}

	[Fact]
	public void AnyKeyWaitsForItsDelayAndOpensTheMenuOnce(){
		using(Game g = new Game()){
			// A submit after only 10 steps is ignored, because the box's delay has not passed yet.
			g.Do("wait 10", "press return", "wait 1");
			Assert.Equal(new[]{ "cavAnyKey(Clone)0" }, Game.Boxes());
			// Pressing submit a second time must not open another title box.
			g.Do("wait 20", "press return", "wait 1", "press return", "wait 40");
			Assert.Equal(new[]{ "cavTitle(Clone)" }, Game.Boxes());
		}
	}

	[Fact]
	public void OptionsSlidersSoundAndOkStoresSavesAndSetsMenuSoundVolume(){
		using(Game g = new Game()){
			g.ToTitleMenu();
			g.Do("click btnOption", "wait 40");
			// Selecting a slider, moving it and submitting each play a sound on the options box.
			Assert.Contains("Play: se_select on cavOption", g.Do("select sldSE"));
			Assert.Contains("Play: se_select", g.Do("press left"));
			Assert.Contains("Play: se_submit on cavOption", g.Do("press return"));
			g.Do("select sldBGM", "press right", "click btnOK", "wait 40");
			Assert.Equal(6, Game.Admin.intAudioSE);
			Assert.Equal(8, Game.Admin.intAudioBGM);
			Assert.Equal(6, PlayerPrefs.GetInt("intAudioSE"));
			// The menu sound volume is expected to be 0.8, the stored BGM value of 8 divided by
			// ten.
			Assert.Equal(0.8f, Game.Get<AudioSource>("/BOX_CONTROL/Menu_Sound").volume, 3);
			Assert.Equal(new[]{ "cavTitle(Clone)" }, Game.Boxes());
		}
	}

	[Fact]
	public void VolumeAtZeroIsKeptAsMinusOneAndStoredVolumesAreSetWhenASceneStarts(){
		using(Game g = new Game()){
			g.ToTitleMenu();
			g.Do("click btnOption", "wait 40");
			// The slider is set to zero directly, and OK is expected to store that zero as -1.
			Game.Get<Slider>("sldSE").value = 0;
			Game.Get<Slider>("sldBGM").value = 3;
			g.Do("click btnOK", "wait 40");
			Assert.Equal(-1, Game.Admin.intAudioSE);
			g.Restart();
			g.Do("wait 1");
			// After a restart, the stored SE of -1 gives a volume of 0 and the stored BGM of 3
			// gives 0.3.
			Assert.Equal(0f, Game.Get<AudioSource>("/BOX_CONTROL/Menu_Sound").volume);
			Assert.Equal(0.3f, Game.Get<AudioSource>("/GameAdmin").volume, 3);
		}
	}

	[Fact]
	public void ResetAsksThreeTimesThenDeletesEverySavedValue(){
		using(Game g = new Game()){
			g.ToTitleMenu();
			Game.Admin.intMomijiTotal = 50;
			Game.Admin.DataSave();
			g.Do("click btnReset", "wait 40", "click btnYes", "wait 40", "click btnYes", "wait 40");
			// After two confirmations the saved value is still there; only the third Yes deletes
			// it.
			Assert.Equal(50, PlayerPrefs.GetInt("intMomijiTotal"));
			g.Do("click btnYes", "wait 40");
			// The -5 default comes back only when the key is missing, which shows the delete
			// worked.
			Assert.Equal(-5, PlayerPrefs.GetInt("intMomijiTotal", -5));
			Assert.Equal(new[]{ "cavTitle(Clone)", "cavResetDone(Clone)" }, Game.Boxes());
		}
	}

	[Fact]
	public void NoInAResetConfirmationGoesBackToTheMenu(){
		using(Game g = new Game()){
			g.ToTitleMenu();
			g.Do("click btnReset", "wait 40", "click btnYes", "wait 40", "click btnNo", "wait 40");
			Assert.Equal(new[]{ "cavTitle(Clone)" }, Game.Boxes());
		}
	}

	[Fact]
	public void QuitFliesTheDogAndEndsTwoSecondsLater(){
		using(Game g = new Game()){
			g.ToTitleMenu();
			g.Do("click btnQuit");
			// The dog's Flied flag is set at once, but quitting waits: it has not happened after
			// 110 steps and has after 120.
			Assert.True(Game.Get<Animator>("/BOX_TITLE/player").GetBool("Flied"));
			g.Do("wait 110");
			Assert.False(Host.quit);
			g.Do("wait 10");
			Assert.True(Host.quit);
		}
	}

	[Fact]
	public void CheckPlatformRemovesTheOtherPlatformsButtons(){
		using(Game g = new Game()){
			g.ToTitleMenu();
			// With the default platform Quit stays and the web ranking button is removed; web
			// removes Quit, and the editor keeps both buttons.
			Assert.NotNull(GameObject.Find("btnQuit"));
			Assert.Null(GameObject.Find("btnWebRanking"));
		}
		using(Game g = new Game("web")){
			g.ToTitleMenu();
			Assert.Null(GameObject.Find("btnQuit"));
			// On web, the ranking page opens through ExternalEval in a new window.
			Assert.Contains("ExternalEval: window.open('http://game.example/moyaji_ranking.html','_blank')", g.Do("click btnWebRanking"));
		}
		using(Game g = new Game("editor")){
			g.ToTitleMenu();
			Assert.NotNull(GameObject.Find("btnQuit"));
			Assert.NotNull(GameObject.Find("btnWebRanking"));
		}
	}

	[Fact]
	public void RankingOpensThePageOnWindows(){
		using(Game g = new Game()){
			g.ToTitleMenu();
			// On the default platform, the ranking button opens the same page through OpenURL.
			Assert.Contains("OpenURL: http://game.example/moyaji_ranking.html", g.Do("click btnRanking"));
		}
	}

	[Fact]
	public void TitleToGameFadesOutLoadsAndFadesIn(){
		using(Game g = new Game()){
			g.ToTitleMenu();
			FadeCamera fade = SingletonMonoBehaviour<FadeCamera>.Instance;
			g.Do("click btnStart", "wait 30");
			Assert.Equal("AKI_TITLE", Application.loadedLevelName);
			Assert.True(fade.fading);
			g.Do("wait 40");
			Assert.Equal("AKI", Application.loadedLevelName);
			// The FadeCamera instance survives the scene load, with no second copy;
			// FadeCameaCalled exists during the fade-in and is gone once the fade ends.
			Assert.Same(fade, SingletonMonoBehaviour<FadeCamera>.Instance);
			Assert.Single(Object.FindObjectsOfType(typeof(FadeCamera)));
			Assert.NotNull(Object.FindObjectOfType(typeof(FadeCameaCalled)));
			g.Do("wait 70");
			Assert.Null(Object.FindObjectOfType(typeof(FadeCameaCalled)));
			Assert.False(fade.fading);
		}
	}

	[Fact]
	public void FadeSwitchTogglesTheFadeAndTellsTheControllerWhenFinished(){
		using(Game g = new Game()){
			// The startup fade logs "finished" when it is done, and the debug screen lists the
			// switch button.
			Assert.Contains("finished", g.Do("wait 130"));
			Assert.Contains("switch", g.Do("screen"));
			g.Do("gui switch");
			Assert.False(FadeSwitch.IsFadeIn);
			Assert.True(SingletonMonoBehaviour<FadeCamera>.Instance.fading);
			// With FadeTime set to 2, each toggled fade logs "finished" about 60 steps later.
			FadeSwitch.FadeTime = 2f;
			Assert.Contains("finished", g.Do("wait 61"));
			g.Do("gui switch", "wait 61");
			Assert.True(FadeSwitch.IsFadeIn);
			Assert.True(SingletonMonoBehaviour<FadeCamera>.Instance.fading);
			Assert.Contains("finished", g.Do("wait 60"));
		}
	}

	[Fact]
	public void DebugGuiOpensAndClosesBoxesAndBringsTheDog(){
		using(Game g = new Game()){
			g.ToTitleMenu();
			g.Do("gui ADD_2", "wait 1");
			// ADD_2 adds a second title box named with the suffix 1; after DEL it is gone from
			// Boxes but can still be found under /GUI.
			Assert.Equal(new[]{ "cavTitle(Clone)", "cavTitle(Clone)1" }, Game.Boxes());
			g.Do("gui DEL", "wait 1");
			Assert.Equal(new[]{ "cavTitle(Clone)" }, Game.Boxes());
			Assert.NotNull(GameObject.Find("/GUI/cavTitle(Clone)1"));
			Assert.Contains("Box無いよ", g.Do("gui MENU"));
			g.Do("gui 犬の登場");
			Assert.NotNull(GameObject.Find("wanko(Clone)"));
		}
	}

	[Fact]
	public void TitleLeavesFallAndLoseTheirPushAfterASecond(){
		using(Game g = new Game()){
			g.Do("wait 5");
			GameObject leaf = GameObject.Find("title_momiji(Clone)");
			// A new leaf has a constant force at first; about a second later the force is removed
			// and the leaf has fallen, with two leaves in the scene.
			Assert.True(leaf.constantForce);
			float y = leaf.transform.position.y;
			g.Do("wait 61");
			Assert.False(leaf.constantForce);
			Assert.True(leaf.transform.position.y < y);
			Assert.Equal(2, Object.FindObjectsOfType(typeof(GameObject)).Count(o => o.name == "title_momiji(Clone)"));
		}
	}
}
