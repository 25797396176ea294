/*
 * Each test builds a fresh Game and walks it to the game scene's keyboard menu, or through a
 * cut-short round to the growth box. It sets GameAdmin's leaf total and levels directly, then
 * presses keys or sets slider values and checks GameAdmin, the shown texts and the arrows. The
 * numbers follow one rule: leaving level 1 costs 10, level 2 costs 20, level 3 costs 45 and level
 * 8 costs 200, and a step down refunds what that step up cost.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Growth in the game scene: the keyboard menu (MenuMain, MenuItems) and the slider box
/// (MenuSlider), with their costs, refunds and limits.</summary>
public class GrowthTests {

	/// <summary>
	/// Reads the shown total, so a change that updates intMomijiTotal but not the TextMesh fails.
	/// </summary>
	static string Total(){ return Game.Get<TextMesh>("txtTotalMomiji").text; }

	[Fact]
	public void KeyboardMenuMovesTheCursorAndPaysOrRefundsGrowth(){
		using(Game g = new Game()){
			g.ToGame();
			Game.Admin.intMomijiTotal = 100;
			g.Do("press down");
			Transform speed = GameObject.Find("qadSpeed").transform;
			Assert.Equal(speed.position.y, GameObject.Find("sptMomiji").transform.position.y, 3);
			g.Do("press right");
			Assert.Equal(2, Game.Admin.intMenuSpeed);
			Assert.Equal(90, Game.Admin.intMomijiTotal);
			Assert.Equal("90", Total());
			Assert.Equal("2", Game.Get<TextMesh>("qadSpeed/txtSub").text);
			Assert.Equal("要 20 枚", Game.Get<TextMesh>("qadSpeed/txtNext").text);
			g.Do("press left");
			Assert.Equal(1, Game.Admin.intMenuSpeed);
			Assert.Equal(100, Game.Admin.intMomijiTotal);
			// From the speed row, up reaches the stage row, and a second up wraps to the bottom
			// row, which the test expects to be qad_debug_scene_result.
			g.Do("press up", "press up");
			Assert.Equal("qad_debug_scene_result", Selected());
		}
	}

	// The row the cursor stands beside.
	static string Selected(){
		// Matches on world height within 0.001 only, so it gives null when the cursor sprite
		// stands beside no MenuItems row.
		float y = GameObject.Find("sptMomiji").transform.position.y;
		foreach(Object o in Object.FindObjectsOfType(typeof(MenuItems))){
			MenuItems row = (MenuItems)o;
			if(Mathf.Abs(row.transform.position.y - y) < 0.001f){ return row.name; }
		}
		return null;
	}

	[Fact]
	public void KeyboardGrowthIsRefusedWithoutLeavesAndStopsAtItsLimits(){
		using(Game g = new Game()){
			g.ToGame();
			Game.Admin.intMomijiTotal = 5;
			g.Do("press down", "press right");
			Assert.Equal(1, Game.Admin.intMenuSpeed);
			Assert.Equal(5, Game.Admin.intMomijiTotal);
			g.Do("press left");
			Assert.Equal(1, Game.Admin.intMenuSpeed);
			Assert.Equal(5, Game.Admin.intMomijiTotal);
			Game.Admin.intMomijiTotal = 1000;
			Game.Admin.intMenuSpeed = 8;
			g.Do("press right");
			Assert.Equal(9, Game.Admin.intMenuSpeed);
			Assert.Equal(1000 - 8 * 25, Game.Admin.intMomijiTotal);
			Assert.False(Game.Get<MeshRenderer>("qadSpeed/qudArrowRight").enabled);
			Assert.True(Game.Get<MeshRenderer>("qadSpeed/qudArrowLeft").enabled);
			g.Do("press right");
			Assert.Equal(9, Game.Admin.intMenuSpeed);
			Assert.Equal(800, Game.Admin.intMomijiTotal);
		}
	}

	[Fact]
	public void KeyboardStageRowIsFreeAndCappedByTheMaxLevel(){
		using(Game g = new Game()){
			g.ToGame();
			Game.Admin.intMomijiTotal = 0;
			g.Do("press right");
			Assert.Equal(1, Game.Admin.intMenuLv);
			Game.Admin.intMenuMaxLv = 2;
			g.Do("press right", "press right");
			Assert.Equal(2, Game.Admin.intMenuLv);
			Assert.Equal(0, Game.Admin.intMomijiTotal);
			g.Do("press left", "press left");
			Assert.Equal(1, Game.Admin.intMenuLv);
		}
	}

	[Fact]
	public void KeyboardStartRowClosesTheMenuAndStartsAndDebugRowsDoTheirItems(){
		using(Game g = new Game()){
			g.ToGame();
			g.Do("press down", "press down", "press down", "press down", "press down", "press down", "press down");
			g.Do("press z");
			Assert.Equal(1000, Game.Admin.intMomijiTotal);
			Assert.Equal(8, Game.Admin.intMenuMaxLv);
			Assert.Equal("1000", Total());
			g.Do("press down", "press z");
			Assert.Equal(0, Game.Admin.intMomijiTotal);
			g.Do("press up", "press up", "press up", "press up", "press return");
			Assert.Equal(GameAdmin.enGAMEMODE.ready, Game.Admin.flgGameMode);
			g.Do("wait 15");
			Assert.Null(GameObject.Find("qadMenu_Window"));
		}
	}

	[Fact]
	public void ArrowKeysDuringARoundStartedEitherWayChangeNoGrowthAndSpendNoLeaves(){
		using(Game g = new Game()){
			g.ToGame();
			Assert.Empty(Game.Boxes());
			Game.Admin.intMomijiTotal = 1000;
			Game.Admin.intMenuMaxLv = 8;
			g.Play();
			// Caught leaves raise intMomijiTotal and intMomijiCount alike, so their difference
			// moves only if a key spends or refunds leaves.
			int spare = Game.Admin.intMomijiTotal - Game.Admin.intMomijiCount;
			g.Do("press right", "press up", "press right", "press right");
			Assert.Equal(1, Game.Admin.intMenuLv);
			Assert.Equal(1, Game.Admin.intMenuScale);
			Assert.Equal(spare, Game.Admin.intMomijiTotal - Game.Admin.intMomijiCount);
			g.EndRoundToGrowth();
			// The second round starts from the growth box with sldScale selected, so the right
			// presses below must not reach the slider once the round runs.
			g.Do("select sldScale", "click btnStart", "wait 121");
			spare = Game.Admin.intMomijiTotal - Game.Admin.intMomijiCount;
			g.Do("press right", "press right");
			Assert.Equal(1, Game.Admin.intMenuScale);
			Assert.Equal(spare, Game.Admin.intMomijiTotal - Game.Admin.intMomijiCount);
		}
	}

	[Fact]
	public void KeyboardSceneRowLoadsTheTitle(){
		using(Game g = new Game()){
			g.ToGame();
			g.Do("press down", "press down", "press down", "press down", "press down", "press down", "press enter", "wait 1");
			Assert.Equal("AKI_TITLE", Application.loadedLevelName);
		}
	}

	[Fact]
	public void SliderPaysOrRefundsAndShowsTheNextCost(){
		using(Game g = new Game()){
			g.ToGrowth();
			Game.Admin.intMomijiTotal = 100;
			g.Do("select sldSpeed", "press right");
			Assert.Equal(2, Game.Admin.intMenuSpeed);
			Assert.Equal(90, Game.Admin.intMomijiTotal);
			Assert.Equal("90", Total());
			// At level 2 the label shows the next step's cost as -20. Its colour is compared on
			// green alone, which is 1 for white and 0 for red.
			Text cost = Game.Get<Text>("sldSpeed/MenuSlider/Back/txtCost");
			Assert.Equal("-20", cost.text);
			Assert.Equal(Color.white.g, cost.color.g);
			g.Do("press left");
			Assert.Equal(1, Game.Admin.intMenuSpeed);
			Assert.Equal(100, Game.Admin.intMomijiTotal);
			// A drag over three levels pays and refunds each of them: 10 + 20 + 45.
			Slider bar = Game.Get<Slider>("sldSpeed");
			// One value set fires one onValueChanged with 4, so the growth code must step through
			// levels 2 and 3 itself: 100 - 75 = 25.
			bar.value = 4f;
			Assert.Equal(25, Game.Admin.intMomijiTotal);
			bar.value = 1f;
			Assert.Equal(100, Game.Admin.intMomijiTotal);
		}
	}

	[Fact]
	public void SliderMoveIsUndoneWithoutLeavesAndCostTextTurnsRedOrMax(){
		using(Game g = new Game()){
			g.ToGrowth();
			Game.Admin.intMomijiTotal = 5;
			g.Do("select sldJump", "press right");
			Assert.Equal(1f, Game.Get<Slider>("sldJump").value);
			Assert.Equal(1, Game.Admin.intMenuJump);
			Assert.Equal(5, Game.Admin.intMomijiTotal);
			Text cost = Game.Get<Text>("sldJump/MenuSlider/Back/txtCost");
			Assert.Equal(Color.red.g, cost.color.g);
			Game.Admin.intMomijiTotal = 1000;
			// Setting 9 directly reaches the top level, where the label shows MAX instead of a
			// cost.
			Game.Get<Slider>("sldJump").value = 9;
			Assert.Equal("MAX", cost.text);
		}
	}

	[Fact]
	public void StageSliderIsFreeAndCappedByTheMaxLevel(){
		using(Game g = new Game()){
			g.ToGrowth();
			Game.Admin.intMomijiTotal = 0;
			g.Do("select sldStage", "press right");
			Assert.Equal(1f, Game.Get<Slider>("sldStage").value);
			Assert.Null(GameObject.Find("sldStage/MenuSlider/Back/txtCost"));
			Game.Admin.intMenuMaxLv = 3;
			Game.Get<Slider>("sldStage").value = 3;
			Assert.Equal(3, Game.Admin.intMenuLv);
			Assert.Equal(0, Game.Admin.intMomijiTotal);
		}
	}

	[Fact]
	public void StartInTheGrowthBoxStartsAndStopsTheBoxInput(){
		using(Game g = new Game()){
			g.ToGrowth();
			g.Do("click btnStart");
			Assert.Equal(GameAdmin.enGAMEMODE.ready, Game.Admin.flgGameMode);
			Assert.Null(GameObject.Find("cavGrowth(Clone)0/EventSystem"));
			g.Do("wait 40");
			Assert.Empty(Game.Boxes());
		}
	}
}
