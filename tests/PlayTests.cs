/*
 * Each test builds a fresh Game and brings it to the game scene, often into main mode, then places
 * objects from the scene's own prefabs, sets GameAdmin fields or calls its methods, advances
 * frames with wait, and checks positions, velocities, flags, texts and the log lines printed for
 * sounds and opened URLs. PlayAlone clears ghosts and stops the spawners, so only the objects a
 * test drops act on the player. ToResult fakes a finished round by setting the count, best, time
 * and record flag before switching straight to result mode. The frame counts assume 60 frames per
 * second, as the timing tests show.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>A round in the game scene: modes, player, leaves, burrs, ghosts, scenery and result.</summary>
public class PlayTests {

	static GameObject Player { get { return GameObject.Find("PLAYER_OSAN"); } }
	static GameObject Basket { get { return GameObject.Find("basket"); } }

	/// <summary>
	/// Places a copy of the prefab at a world point with no rotation and returns the new
	/// GameObject.
	/// </summary>
	static GameObject Drop(GameObject prefab, Vector3 at){
		return (GameObject)Object.Instantiate(prefab, at, Quaternion.identity);
	}
	/// <summary>
	/// The prefabs come from the live spawners, so tests drop the same objects the game spawns;
	/// Golden is entry 2 of EnemyManager.setPrefabs.
	/// </summary>
	static GameObject Momiji { get { return Game.Get<AddEnemy>("AddMomiji").target1Prefab; } }
	static GameObject Golden { get { return Game.Get<EnemyManager>("EnemyManager").setPrefabs[2]; } }
	static GameObject Igaguri { get { return Game.Get<AddEnemy>("AddIgaguri").target1Prefab; } }

	[Fact]
	public void RoundGoesReadyMainTimeUpResultWithItsMusicAndSaves(){
		using(Game g = new Game()){
			g.ToGame();
			// Stage 7 picks the night background and black tree, checked once ready mode starts.
			Game.Admin.intMenuLv = 7;
			Assert.Contains("Play: bgm_ready", g.Do("press down", "press down", "press down", "press down", "press z"));
			Assert.Equal("bg_yoru2", Game.Get<MeshRenderer>("BackChange/background").material.name);
			Assert.Equal("tree_black", Game.Get<SpriteRenderer>("BackChange/tree").sprite.name);
			Assert.Contains("Play: bgm_main", g.Do("wait 121"));
			Assert.Equal(GameAdmin.enGAMEMODE.main, Game.Admin.flgGameMode);
			Game.Admin.intMomijiTotal = 40;
			// With 1 second left, 30 frames bring timGameTime to about 0.5, and 31 more pass zero,
			// so the mode turns bad with its music; 185 frames later the result opens and the
			// total has been saved.
			Game.Admin.timLeftTime = 1f;
			g.Do("wait 30");
			Assert.Equal(0.5f, Game.Admin.timGameTime, 1);
			Assert.Contains("Play: bgm_bad", g.Do("wait 31"));
			Assert.Equal(GameAdmin.enGAMEMODE.bad, Game.Admin.flgGameMode);
			Assert.Contains("Play: bgm_result", g.Do("wait 185"));
			Assert.NotNull(GameObject.Find("cavResult(Clone)"));
			Assert.Equal(Game.Admin.intMomijiTotal, PlayerPrefs.GetInt("intMomijiTotal"));
			Assert.True(Game.Admin.intMomijiTotal >= 40);
		}
	}

	[Fact]
	public void AddedTimeDelaysTimeUpAndStageEightPlaysTheEndlessMusic(){
		using(Game g = new Game()){
			g.ToGame();
			Game.Admin.intMenuLv = 8;
			Assert.Contains("Play: bgm_endless", g.Play());
			Game.Admin.timLeftTime = 0.5f;
			// 0.5 + 3 = 3.5 seconds left: after 60 frames (1 s) main mode goes on, and after 151
			// more (211 frames, about 3.52 s) time is up.
			Game.Admin.AddTime(3f);
			g.Do("wait 60");
			Assert.Equal(GameAdmin.enGAMEMODE.main, Game.Admin.flgGameMode);
			g.Do("wait 151");
			Assert.Equal(GameAdmin.enGAMEMODE.bad, Game.Admin.flgGameMode);
		}
	}

	[Fact]
	public void MenuCostRisesByTierAndIsMaxFromNine(){
		using(Game g = new Game()){
			GameAdmin a = Game.Admin;
			// The expected costs per level: 0 for 0, 45 for 3, 150 for 6, 200 for 8, and -1, read
			// as MAX, for 9 and 10.
			Assert.Equal(new[]{ 0, 20, 45, 75, 150, 200, -1, -1 }, new[]{ 0, 2, 3, 5, 6, 8, 9, 10 }.Select(a.MenuCost).ToArray());
		}
	}

	// Main mode with nothing falling and no ghosts, which would push or turn the player about.
	static void PlayAlone(Game g){
		g.Play();
		// Ghosts would push or reverse the player, and falling objects would score or stun, so
		// every ghost is destroyed and all three spawners are disabled.
		foreach(Object ghost in Object.FindObjectsOfType(typeof(ObakeMove))){
			Object.Destroy(((ObakeMove)ghost).gameObject);
		}
		Game.Get<AddEnemy>("AddMomiji").enabled = false;
		Game.Get<AddEnemy>("AddIgaguri").enabled = false;
		Game.Get<EnemyManager>("EnemyManager").enabled = false;
		// One frame passes before the player is placed, so the removals and disables have taken
		// effect; then he stands at (0, -3, 0) at rest.
		g.Do("wait 1");
		Player.transform.position = new Vector3(0f, -3f, 0f);
		Player.GetComponent<Rigidbody>().velocity = Vector3.zero;
	}

	[Fact]
	public void PlayerMovesJumpsLandsAndTakesGrowthWhenPlayStarts(){
		using(Game g = new Game()){
			g.ToGame();
			// Speed level 3 gives a top walk speed of 5, and scale level 5 a basket radius of 6,
			// both taken when play starts.
			Game.Admin.intMenuSpeed = 3;
			Game.Admin.intMenuScale = 5;
			PlayAlone(g);
			plMove pl = Player.GetComponent<plMove>();
			Assert.Equal(5f, pl.maxWalkSpeed);
			Assert.Equal(6f, Basket.GetComponent<SphereCollider>().radius);
			g.Do("hold right 40");
			Rigidbody rb = Player.GetComponent<Rigidbody>();
			Assert.InRange(rb.velocity.x, 3f, 5.6f);
			// The basket's local z flips sign with the walking direction: -0.1 facing right, 0.1
			// facing left.
			Assert.Equal(-0.1f, Basket.transform.localPosition.z, 3);
			// txtSpeed's text carries the speed after a four-character prefix, and it must match
			// the Rigidbody's x velocity exactly.
			Assert.Equal(rb.velocity.x, float.Parse(GameObject.Find("txtSpeed").GetComponent<Text>().text.Substring(4)), 0);
			Assert.True(Game.Get<Animator>("PLAYER_OSAN/player").GetBool("Walk"));
			g.Do("hold left 60");
			Assert.True(rb.velocity.x < 0);
			Assert.Equal(0.1f, Basket.transform.localPosition.z, 3);
			Assert.Contains("PlayOneShot: se_jump", g.Do("press x", "wait 10"));
			Assert.True(Player.transform.position.y > -2.9f);
			Assert.True(Game.Get<Animator>("PLAYER_OSAN/player").GetBool("Flied"));
			// Landing logs jump_off, and after 60 frames the player is back at about y = -3.
			Assert.Contains("jump_off", g.Do("wait 60"));
			Assert.Equal(-3f, Player.transform.position.y, 1);
		}
	}

	[Fact]
	public void PlayerStandsStillOutsideMainAndGhostsChangeHisPush(){
		using(Game g = new Game()){
			g.ToGame();
			// Before main mode, holding right leaves him still.
			g.Do("hold right 20");
			Rigidbody rb = Player.GetComponent<Rigidbody>();
			Assert.Equal(0f, rb.velocity.x);
			PlayAlone(g);
			// The reverse ghost state turns a right push into leftward motion near the walking
			// speed. The speed state lets 5 frames build only 0.1 to 1 of speed.
			Player.GetComponent<plMove>().flgObake = plMove.enOBAKE.reverse;
			g.Do("hold right 5");
			Assert.True(rb.velocity.x < 0);
			g.Do("hold right 30");
			Assert.InRange(rb.velocity.x, -4.6f, -3.5f);
			rb.velocity = Vector3.zero;
			Player.GetComponent<plMove>().flgObake = plMove.enOBAKE.speed;
			g.Do("hold right 5");
			Assert.InRange(rb.velocity.x, 0.1f, 1f);
		}
	}

	[Fact]
	public void LeafCaughtInTheBasketScoresSoundsPopsAndFades(){
		using(Game g = new Game()){
			g.ToGame();
			PlayAlone(g);
			Game.Admin.intMomijiTotal = 10;
			// Dropped 0.3 to the side of the basket so it lands in the catch area but not at its
			// centre. The later check then shows it being pulled in to under half that gap.
			GameObject leaf = Drop(Momiji, Basket.transform.position + new Vector3(0.3f, 0f, 0f));
			string log = g.Do("wait 2");
			float dx = Mathf.Abs(leaf.transform.position.x - Basket.transform.position.x);
			Assert.Equal(1, Game.Admin.intMomijiCount);
			// One catch adds 1 to both the round's count and the total: 10 becomes 11.
			Assert.Equal(11, Game.Admin.intMomijiTotal);
			Assert.Contains("Play: se_get on SoundManager", log);
			Assert.NotNull(leaf.transform.Find("popup(Clone)"));
			g.Do("wait 60");
			Assert.True(leaf.GetComponent<SpriteRenderer>().color.a < 0.6f);
			Assert.True(Mathf.Abs(leaf.transform.position.x - Basket.transform.position.x) < dx / 2);
			g.Do("wait 60");
			// Unity-style equality makes a destroyed object compare equal to null, so this checks
			// that the leaf was removed after fading.
			Assert.True(leaf == null);
		}
	}

	[Fact]
	public void GoldenLeafAddsThreeSecondsAndLeavesScoreOnlyInMain(){
		using(Game g = new Game()){
			g.ToGame();
			// A leaf caught before main mode does not score.
			Drop(Momiji, Basket.transform.position);
			g.Do("wait 2");
			Assert.Equal(0, Game.Admin.intMomijiCount);
			PlayAlone(g);
			float left = Game.Admin.timLeftTime;
			Drop(Golden, Basket.transform.position);
			g.Do("wait 1");
			Assert.Equal(1, Game.Admin.intMomijiCount);
			Assert.Equal(left + 3f, Game.Admin.timLeftTime, 1);
		}
	}

	[Fact]
	public void LeafFadesOnTheFloorBouncesOffWallsAndFallsFasterInRain(){
		using(Game g = new Game()){
			g.ToGame();
			PlayAlone(g);
			// One leaf starts just above the floor, and one is moved to x = 5.7 after a frame,
			// past the wall, so its x velocity must change sign without fading.
			GameObject floor = Drop(Momiji, new Vector3(3f, -3.5f, -0.14f));
			GameObject wall = Drop(Momiji, new Vector3(5f, 0f, -0.14f));
			g.Do("wait 1");
			float before = wall.GetComponent<Rigidbody>().velocity.x;
			wall.transform.position = new Vector3(5.7f, 0f, -0.14f);
			g.Do("wait 5");
			Assert.True(floor.GetComponent<SpriteRenderer>().color.a < 1f);
			Assert.Equal(0, Game.Admin.intMomijiCount);
			Assert.True(wall.GetComponent<Rigidbody>().velocity.x * before < 0);
			Assert.True(wall.GetComponent<SpriteRenderer>().color.a == 1f);
			Assert.Equal(0f, floor.GetComponent<Rigidbody>().velocity.y);
			// Drag 55 leaves 1/12 of the clamped speed after each frame.
			Rigidbody dry = Drop(Momiji, new Vector3(-3f, 2f, -0.14f)).GetComponent<Rigidbody>();
			g.Do("wait 1");
			// The dry leaf exists before flgRain is set and still gets the dry cap, so these
			// checks expect a leaf to take the rain setting when it is created.
			Game.Admin.flgRain = true;
			Rigidbody rain = Drop(Momiji, new Vector3(-2f, 2f, -0.14f)).GetComponent<Rigidbody>();
			g.Do("wait 2");
			Assert.Equal(-40f / 12f, dry.velocity.y, 2);
			dry.velocity = rain.velocity = new Vector3(0f, -200f, 0f);
			g.Do("wait 1");
			// Set to -200, the dry leaf is first cut to -120, giving -120 / 12 = -10 per frame,
			// while the rain leaf keeps -200, giving about -16.67.
			Assert.Equal(-120f / 12f, dry.velocity.y, 2);
			Assert.Equal(-200f / 12f, rain.velocity.y, 2);
		}
	}

	[Fact]
	public void LeavesAreSpawnedInTheAreaAtTheWaitsAndInBursts(){
		using(Game g = new Game()){
			g.ToGame();
			g.Do("wait 60");
			Assert.Empty(Clones("momiji"));
			g.Play();
			// Nothing falls before main mode; 15 frames into it exactly one leaf has appeared
			// within x ±4.2, and golden leaves need about 300 more frames.
			g.Do("wait 15");
			GameObject first = Clones("momiji").Single();
			Assert.InRange(first.transform.position.x, -4.2f, 4.2f);
			Assert.Empty(Clones("golden"));
			g.Do("wait 300");
			Assert.NotEmpty(Clones("golden"));
			GameObject[] before = Clones("momiji");
			// A half-second burst adds at least 30 new leaves within 40 frames.
			Game.Get<EnemyManager>("EnemyManager").MoreFall(EnemyManager.enENEMY.momiji, 0.5f);
			g.Do("wait 40");
			Assert.True(Clones("momiji").Except(before).Count() >= 30);
			AddEnemy add = Game.Get<AddEnemy>("AddMomiji");
			add.interval = 2f;
			// ChangeStatus drops the interval to 0.01 for 0.5 seconds, and 31 frames later it is
			// back to 2.
			add.ChangeStatus(0.5f);
			Assert.Equal(0.01f, add.interval);
			g.Do("wait 31");
			Assert.Equal(2f, add.interval);
		}
	}

	static GameObject[] Clones(string name){
		// Matches the "(Clone)" suffix that Instantiate gives copies, so scene objects with the
		// base name are left out.
		return Object.FindObjectsOfType(typeof(GameObject)).Cast<GameObject>().Where(o => o.name == name + "(Clone)").ToArray();
	}

	[Fact]
	public void BurrHangsFallsStunsThePlayerOnceAndFadesOnTheFloor(){
		using(Game g = new Game()){
			g.ToGame();
			PlayAlone(g);
			Vector3 above = Player.transform.position + new Vector3(0f, 1.5f, 0f);
			GameObject burr = Drop(Igaguri, above);
			g.Do("wait 30");
			// For 30 frames the burr hangs at its start height; its scale is a random 6 to 10
			// steps of 0.06.
			Assert.Equal(above.y, burr.transform.position.y, 3);
			Assert.Contains(Mathf.Round(burr.transform.localScale.x / 0.06f), new[]{ 6f, 7f, 8f, 9f, 10f });
			Assert.Contains("PlayOneShot: se_hit", g.Do("wait 90"));
			plMove pl = Player.GetComponent<plMove>();
			Assert.True(pl.GetDamageTime() > 0f);
			Assert.True(Game.Get<Animator>("PLAYER_OSAN/player").GetBool("Damaged"));
			// A second burr hit while stunned must not restart the stun, so 70 frames later the
			// remaining time is below the recorded one.
			float stun = pl.GetDamageTime();
			Drop(Igaguri, Player.transform.position + new Vector3(0f, 1.2f, 0f));
			g.Do("wait 70");
			Assert.True(pl.GetDamageTime() < stun);
			GameObject floor = Drop(Igaguri, new Vector3(4f, -3f, 0f));
			g.Do("wait 100");
			// A burr that lands becomes a trigger, so it no longer blocks, and it is gone within
			// 125 more frames.
			Assert.True(floor.GetComponent<BoxCollider>().isTrigger);
			g.Do("wait 125");
			Assert.True(floor == null);
		}
	}

	[Fact]
	public void GhostsAppearChaseFadeAndVanishAndSetThePlayersState(){
		using(Game g = new Game()){
			// Walks to the game scene by hand with only 62 frames after Start, so the ghosts are
			// checked early, at their spawn positions.
			g.Do("wait 30", "press return", "wait 40", "click btnStart", "wait 62");
			GameObject ghost = GameObject.Find("obake_colision");
			Assert.InRange(ghost.transform.position.x, -3.1f, 3.1f);
			Assert.Equal(-1.5f, ghost.transform.position.y, 1);
			float far = (ghost.transform.position - Player.transform.position).magnitude;
			GameObject speed = GameObject.Find("obake_speed");
			plMove pl = Player.GetComponent<plMove>();
			speed.transform.position = Player.transform.position;
			g.Do("wait 1");
			// Touching the speed ghost sets the player's state, and moving it far away sets it
			// back to none.
			Assert.Equal(plMove.enOBAKE.speed, pl.flgObake);
			speed.transform.position = new Vector3(9f, 9f, 0f);
			g.Do("wait 1");
			Assert.Equal(plMove.enOBAKE.none, pl.flgObake);
			g.Do("wait 60");
			Assert.True((ghost.transform.position - Player.transform.position).magnitude < far);
			g.Do("wait 386");
			// By now the ghost is fading but still sets the state on contact; 40 frames later it
			// is destroyed and the state is none.
			Assert.InRange(ghost.GetComponent<SpriteRenderer>().color.a, 0.3f, 0.7f);
			speed.transform.position = Player.transform.position;
			g.Do("wait 1");
			Assert.Equal(plMove.enOBAKE.speed, pl.flgObake);
			g.Do("wait 40");
			Assert.True(ghost == null);
			Assert.Equal(plMove.enOBAKE.none, pl.flgObake);
		}
	}

	[Fact]
	public void BackgroundTreeAndCloudsFollowTheStageAndCloudsDriftAndWrap(){
		using(Game g = new Game()){
			g.ToGame();
			BackChange back = Game.Get<BackChange>("BackChange");
			// Stage 5 gives the night background and black clouds. Stage 1 changes the background
			// but leaves cloud2 on the black sprite.
			back.ChangeBackGround(5);
			Assert.Equal("bg_yoru", Game.Get<MeshRenderer>("BackChange/background").material.name);
			Assert.Equal("cloud_black", Game.Get<SpriteRenderer>("BackChange/cloud2").sprite.name);
			back.ChangeBackGround(1);
			Assert.Equal("bg_asahi", Game.Get<MeshRenderer>("BackChange/background").material.name);
			Assert.Equal("cloud_black", Game.Get<SpriteRenderer>("BackChange/cloud2").sprite.name);
			Transform cloud = GameObject.Find("cloud1").transform;
			float x = cloud.localPosition.x;
			g.Do("wait 10");
			// 10 frames move the cloud 0.02 left, 0.002 per frame. Past -0.999 it wraps to its
			// defaultPosition x.
			Assert.Equal(x - 0.02f, cloud.localPosition.x, 3);
			cloud.localPosition = new Vector3(-0.999f, 1f, 3f);
			g.Do("wait 1");
			Assert.Equal(cloud.GetComponent<MoveCloud>().defaultPosition.x, cloud.localPosition.x, 3);
		}
	}

	/// <summary>
	/// Sets the result fields directly, with a time of 12.346 that shows as 12.35 after rounding.
	/// </summary>
	static void ToResult(Game g, int count, int best){
		g.ToGame();
		Game.Admin.intMomijiCount = count;
		Game.Admin.intMomijiHiScore = best;
		Game.Admin.timGameTime = 12.346f;
		Game.Admin.flgHiScore = 1;
		Game.Admin.SetGameMode(GameAdmin.enGAMEMODE.result);
	}

	[Fact]
	public void ResultShowsTheRoundAndANewBestIsSavedRedrawnBadgedAndSounded(){
		using(Game g = new Game()){
			// 12 beats the best of 10, so it is shown as the best, saved, badged, sounded, and
			// flgHiScore is cleared.
			ToResult(g, 12, 10);
			Game.Admin.SetPlayerName("Oyaji");
			string log = g.Do("wait 2");
			Assert.Equal("12.35", Game.Get<Text>("txtTime").text);
			Assert.Equal("12", Game.Get<Text>("txtGetMomiji").text);
			Assert.Equal("12", Game.Get<Text>("txtHiScore").text);
			Assert.Equal("Oyaji", Game.Get<Text>("txtPlayerName").text);
			Assert.NotNull(GameObject.Find("cavResult(Clone)/NewRecord"));
			Assert.Contains("Play: se_hiscore", log);
			Assert.Equal(12, PlayerPrefs.GetInt("intMomijiHiScore"));
			Assert.Equal(0, Game.Admin.flgHiScore);
		}
	}

	[Fact]
	public void TieWithTheBestIsNoRecord(){
		using(Game g = new Game()){
			// 10 equals the best, so nothing is recorded and flgHiScore stays 1.
			ToResult(g, 10, 10);
			Assert.DoesNotContain("se_hiscore", g.Do("wait 2"));
			Assert.Null(GameObject.Find("cavResult(Clone)/NewRecord"));
			Assert.Equal(1, Game.Admin.flgHiScore);
		}
	}

	[Fact]
	public void TweetOpensWithTheTimeCutToTwoDecimalsAndTheCount(){
		using(Game g = new Game()){
			ToResult(g, 7, 10);
			// 12.349 must appear as 12.34, cut rather than rounded as on the result screen, and
			// the tweet text is URL-escaped in the logged address.
			Game.Admin.timGameTime = 12.349f;
			string log = g.Do("wait 2", "click btnTweet");
			Assert.Contains("OpenURL: http://twitter.com/intent/tweet?text=", log);
			Assert.Contains(WWW.EscapeURL(" 12.34 秒間に 7 枚の紅葉"), log);
		}
	}
}
