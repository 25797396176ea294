// Scene builders: AKI_TITLE (level 0) and AKI (level 1), as the scene files hold them.
// Boxes are prefabs under the inactive root "Prefabs"; MenuManager.objBox points at them.
//
// What a user can click, select or type into (click/select/type NAME):
// AKI_TITLE
//   box 0 cavAnyKey      (return)
//   box 1 cavTitle       btnStart, btnOption, btnReset, btnRanking, btnQuit (Windows), btnWebRanking (web)
//   box 2 cavOption      sldSE, sldBGM, btnOK
//   box 3-5 cavReset1-3  btnYes, btnNo
//   box 6 cavResetDone   btnOK
//   gui: ADD_1, ADD_2, ADD_3, DEL, MENU, 犬の登場, scene偏光 (MenuDebug), switch (FadeGUI)
// AKI
//   box 0 cavGrowth      sldSpeed, sldJump, sldScale, sldStage, btnStart (from btnGrowth)
//   box 5 cavResult      btnSubmit, btnTweet, btnRanking, btnRetry, btnGrowth, btnTitle
//   box 6 cavName        inpName, btnOK, btnCancel
//   box 7 cavSend        btnSend, btnCancel
//   box 8 cavSent        btnOK
//   box 9 cavAlreadySent btnOK
//   keys: qadMenu_Window, the start menu (up/down/left/right, return/enter/z); PLAYER_OSAN (left/right, x)
//   click SceneMove
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Each builder sets strButtonSound first, makes an inactive Prefabs root for templates and calls
/// Common for the shared managers. It then adds the scene's own objects and fills
/// MenuManager.objBox last, using box numbers as array indices.
/// </summary>
public static class Scenes {

	/// <summary>
	/// Common copies this into NetworkManager.strURL each time a scene is built, so a later change
	/// reaches only scenes built after it.
	/// </summary>
	public static string RankingUrl = "http://127.0.0.1:8080/";	// the start sets it from --ranking
	/// <summary>
	/// Btn reads this for the first call of every button, so each builder sets it before its first
	/// Btn.
	/// </summary>
	static string strButtonSound;		// the MenuAction method that sounds a button in this scene

	/// <summary>
	/// Builders are stored under the scene names that LoadLevel is given.
	/// </summary>
	public static void Register(){
		Host.AddScene("AKI_TITLE", BuildTitle);
		Host.AddScene("AKI", BuildGame);
	}

#region AKI_TITLE
	static void BuildTitle(){
		strButtonSound = "SubmitAction";
		// Templates go under this inactive root, so they stay inactive themselves while copies are
		// made from them.
		GameObject prefabs = Prefabs();

		// dog for GameAdmin.AddWanko
		GameObject wanko = Spr(Obj("wanko", prefabs, 3f, -3f), "wanko");
		// The dog sits under Prefabs at local (3, -3); since Prefabs is at the origin,
		// GameAdmin.AddWanko places each copy at world (3, -3).
		wanko.AddComponent<AddWanko>();

		MenuManager mm = Common(wanko);
		// MenuDebug goes on GUI, the parent of MenuManager, and only in the title scene.
		mm.transform.parent.gameObject.AddComponent<MenuDebug>();

		GameObject gc = Obj("GameController");
		gc.tag = "GameController";
		gc.AddComponent<FadeGUI>().maskTexture = Tex("fade_mask");

		Spr(Obj("player", Obj("BOX_TITLE")), "oyaji").AddComponent<Animator>();
		GameObject menuSound = Obj("Menu_Sound", Obj("BOX_CONTROL"));
		menuSound.AddComponent<AudioSource>();
		menuSound.AddComponent<SoundChanger>().audioType = SoundChanger.enAUDIO.SE;

		// falling leaves
		GameObject leaf = Spr(Obj("title_momiji", prefabs), "momiji");
		// The leaf template gets drag 3 and a constant +x force of 1, so copies drift right as
		// they fall.
		leaf.AddComponent<Rigidbody>().drag = 3f;
		leaf.AddComponent<ConstantForce>().force = new Vector3(1f, 0f, 0f);
		// The spawner at (0, 6) holds the leaf template as its prefab.
		Obj("InstantateObjects", null, 0f, 6f).AddComponent<InstantateObjects>().prefab = leaf;

		// boxes
		GameObject[] boxes = new GameObject[7];
		// The array index is the box number, and boxes 0 to 6 fill all seven slots.
		boxes[0] = Box(prefabs, "cavAnyKey", "Press any key");
		boxes[0].AddComponent<PushAny>();

		GameObject title = boxes[1] = Box(prefabs, "cavTitle", null);
		Btn(title, "btnStart", "Start", "PushScene_MainMove");
		Btn(title, "btnOption", "Options", "PushAdd_OptionTitle");
		Btn(title, "btnReset", "Reset growth", "PushAdd_Delete1_Title");
		Btn(title, "btnRanking", "Ranking", "OpenRanking");
		Btn(title, "btnQuit", "Quit", "PushGameQuit").gameObject
			.AddComponent<CheckPlatform>().flgPlatform = CheckPlatform.enPLATFORM.windows;
		Btn(title, "btnWebRanking", "Ranking", "OpenRanking").gameObject
			.AddComponent<CheckPlatform>().flgPlatform = CheckPlatform.enPLATFORM.web;

		GameObject option = boxes[2] = Box(prefabs, "cavOption", "Options");
		// The two volume sliders are handed to the box's own BoxAdmin, the one OptionSave is later
		// called on. Both range from 0 to 10, like the saved volumes.
		BoxAdmin admin = option.GetComponent<BoxAdmin>();
		admin.objSE_value = Sld(option, "sldSE", "SE", MenuSlider.enVARIANT.audio_se, "column_volme", 0, 10);
		admin.objBGM_value = Sld(option, "sldBGM", "BGM", MenuSlider.enVARIANT.audio_bgm, "column_volme", 0, 10);
		// OK gets no actions from Btn. The two calls below are added after its sound call, so a
		// click sounds, runs OptionSave, then PushAdd_MenuTitle.
		MenuAction ok = Btn(option, "btnOK", "OK");
		Call(ok, admin, "OptionSave");
		Call(ok, ok, "PushAdd_MenuTitle");

		// three reset confirmations, then done
		string[] ask = { "Reset growth?", "Really?", "All saved data will be deleted. OK?" };
		string[] next = { "PushAdd_Delete2_Title", "PushAdd_Delete3_Title", "PushAdd_Delete4_Title" };
		// i = 0 makes cavReset1, whose Yes calls PushAdd_Delete2_Title, and i = 1 makes cavReset2,
		// which calls PushAdd_Delete3_Title. i = 2 makes cavReset3, whose Yes first calls
		// PushAllDelete and then PushAdd_Delete4_Title. Every No calls PushAdd_MenuTitle.
		for(int i = 0; i < 3; i++){
			GameObject box = boxes[3 + i] = Box(prefabs, "cavReset" + (i + 1), ask[i]);
			if(i == 2){
				Btn(box, "btnYes", "Yes", "PushAllDelete", next[i]);
			}else{
				Btn(box, "btnYes", "Yes", next[i]);
			}
			Btn(box, "btnNo", "No", "PushAdd_MenuTitle");
		}
		boxes[6] = Box(prefabs, "cavResetDone", "Growth was reset.");
		Btn(boxes[6], "btnOK", "OK", "PushAdd_MenuTitle");

		// Assigned only after every slot is filled.
		mm.objBox = boxes;
	}
#endregion

#region AKI
	static void BuildGame(){
		// Set before any Btn below, so game buttons sound with PlaySE.
		strButtonSound = "PlaySE";
		GameObject prefabs = Prefabs();
		MenuManager mm = Common(null);
		// Overrides the 0 that Common set.
		mm.defaultPrefab = -1;		// no box: the keyboard menu starts the first round
		// The speed text hangs under GUI and is handed to plMove as dbgText.
		Text txtSpeed = Txt(mm.transform.parent.gameObject, "txtSpeed", "spd:0.00");

		// player
		GameObject pl = Obj("PLAYER_OSAN", null, 0f, -3f);
		pl.tag = "Player";
		Rigidbody rb = pl.AddComponent<Rigidbody>();
		rb.useGravity = true;
		rb.drag = 2f;
		Col(pl, 1f, 1f);
		pl.AddComponent<AudioSource>();
		Spr(Obj("player", pl), "oyaji").AddComponent<Animator>();
		// Scale 0.1 shrinks the trigger radius of 4 to 0.4 world units, placed 0.3 above the
		// player's centre.
		GameObject basket = Obj("basket", pl, 0f, 0.3f, 0.1f);
		basket.tag = "Player_Basket";
		basket.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		SphereCollider sphere = basket.AddComponent<SphereCollider>();
		sphere.isTrigger = true;
		sphere.radius = 4f;
		plMove move = pl.AddComponent<plMove>();
		move.objBasket = basket;
		move.dbgText = txtSpeed.gameObject;
		move.seJump = Clip("se_jump");

		// floor and side walls
		Wall("floor", "Wall_Yuka", 0f, -4f, 20f, 1f);
		Wall("wall_left", "Wall_Side", -6f, 0f, 1f, 20f);
		Wall("wall_right", "Wall_Side", 6f, 0f, 1f, 20f);

		// falling things
		GameObject popup = Obj("popup", prefabs);
		// The "+1" popup template becomes the explosion of both leaf kinds.
		popup.AddComponent<TextMesh>().text = "+1";
		popup.AddComponent<TimeClose>();
		AudioClip seGet = Clip("se_get");
		// momiji and golden differ only in name, sprite and type; both share popup and seGet.
		GameObject momiji = Leaf(prefabs, "momiji", fall_momiji.enTYPE.momiji, popup, seGet);
		GameObject golden = Leaf(prefabs, "golden", fall_momiji.enTYPE.golden, popup, seGet);
		// The chestnut template has scale 0.6, drag 1, a solid 0.5 collider and se_hit, and keeps
		// the default gravity.
		GameObject iga = Spr(Obj("objIgaguri", prefabs), "igaguri");
		iga.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
		iga.AddComponent<Rigidbody>().drag = 1f;
		Col(iga, 0.5f, 0.5f);
		iga.AddComponent<AudioSource>();
		iga.AddComponent<fallIgaguri>().seHit = Clip("se_hit");

		// Each spawner gets one template; EnemyManager gets all three in the order momiji, iga,
		// golden.
		Spawner("AddMomiji").AddComponent<AddEnemy>().target1Prefab = momiji;
		Spawner("AddIgaguri").AddComponent<AddEnemy>().target1Prefab = iga;
		Spawner("EnemyManager").AddComponent<EnemyManager>().setPrefabs = new GameObject[]{ momiji, iga, golden };

		// ghosts
		foreach(ObakeMove.enOBAKE_TYPE t in System.Enum.GetValues(typeof(ObakeMove.enOBAKE_TYPE))){
			// One ghost is made per value of enOBAKE_TYPE, each named obake_ plus that value and
			// using that sprite, all at the origin.
			GameObject g = Spr(Obj("obake_" + t), "obake_" + t);
			Col(g, 1f, 1f);
			g.AddComponent<AudioSource>();
			ObakeMove obake = g.AddComponent<ObakeMove>();
			obake.flgObakeType = t;
			obake.seInit = Clip("se_obake");
		}

		// scenery
		GameObject back = Obj("BackChange");
		BackChange bc = back.AddComponent<BackChange>();
		// The background, tree and both clouds start with the first entry of their lists:
		// bg_asahi, tree_yellow and cloud_white.
		bc.backgrounds = new Material[]{ Mat("bg_asahi"), Mat("bg_hiru"), Mat("bg_yoru"), Mat("bg_yoru2"), Mat("bg_yuuhi") };
		bc.trees = new Sprite[]{ new Sprite { name = "tree_yellow" }, new Sprite { name = "tree_red" }, new Sprite { name = "tree_black" } };
		bc.clouds = new Sprite[]{ new Sprite { name = "cloud_white" }, new Sprite { name = "cloud_black" } };
		bc.objBackGround = Obj("background", back, 0f, 0f, 5f);
		bc.objBackGround.transform.localScale = new Vector3(16f, 10f, 1f);
		bc.objBackGround.AddComponent<MeshRenderer>().material = bc.backgrounds[0];
		bc.objTree = Obj("tree", back, -4f, 0f, 2f);
		bc.objTree.AddComponent<SpriteRenderer>().sprite = bc.trees[0];
		bc.objCloud1 = Cloud(back, "cloud1", bc.clouds[0], 2f, 3f);
		bc.objCloud2 = Cloud(back, "cloud2", bc.clouds[0], 5f, 2.5f);
		// The cloud template sits under Prefabs and is the only entry of prefab_cloud.
		bc.prefab_cloud = new GameObject[]{ Cloud(prefabs, "cloud", bc.clouds[0], 0f, 3f) };

		Obj("wallYuka", null, -8f, -3f).AddComponent<Animator>().gameObject.AddComponent<wallYuka>();
		// SceneMove has a collider but no Button, so "click SceneMove" reaches it through
		// OnMouseUpAsButton.
		GameObject sceneMove = Obj("SceneMove", null, 8f, -3f);
		Col(sceneMove, 1f, 1f);
		sceneMove.AddComponent<SceneMove>();
		Obj("ScoreSystem").AddComponent<ScoreSystem>();

		// keyboard growth menu
		TM(null, "txtTotalMomiji", "", 3f, 4f, -1f);
		Spr(Obj("sptMomiji", null, 0f, 0f, -1f), "momiji").AddComponent<MenuCursor>();
		GameObject win = Obj("qadMenu_Window", null, 3f, 0f, -1f);
		win.AddComponent<AudioSource>();
		MenuMain menu = win.AddComponent<MenuMain>();
		menu.seSelect = Clip("se_select");
		menu.seSubmit = Clip("se_submit");
		menu.seLeft = Clip("se_left");
		menu.seRight = Clip("se_right");
		menu.cursor_x_offset = 0.6f;
		GameObject quad = Obj("qadBack", win, 0f, -3f, 0.1f);
		quad.transform.localScale = new Vector3(4f, 8f, 1f);
		quad.AddComponent<MeshRenderer>().material = Mat("menu_back");

		// Tags are not in row order: Stage 1, Speed 3, Jump 4, Basket 5, Start 2, then 6 and up.
		List<MenuItems> rows = new List<MenuItems>();
		rows.Add(Row(win, "qadStart", "Stage", 1, MenuItems.enADMIN_VALUES.lv, MenuItems.enSUBMIT_MENU.none));
		rows.Add(Row(win, "qadSpeed", "Speed", 3, MenuItems.enADMIN_VALUES.speed, MenuItems.enSUBMIT_MENU.none));
		rows.Add(Row(win, "qadJump", "Jump", 4, MenuItems.enADMIN_VALUES.jump, MenuItems.enSUBMIT_MENU.none));
		rows.Add(Row(win, "qadScale", "Basket", 5, MenuItems.enADMIN_VALUES.scale, MenuItems.enSUBMIT_MENU.none));
		rows.Add(Row(win, "qadGo", "Start", 2, MenuItems.enADMIN_VALUES.none, MenuItems.enSUBMIT_MENU.starting));
		int tag = 6;
		// Values above starting, in ascending value order, each get the next tag from 6.
		foreach(MenuItems.enSUBMIT_MENU m in System.Enum.GetValues(typeof(MenuItems.enSUBMIT_MENU))){
			if(m > MenuItems.enSUBMIT_MENU.starting){
				rows.Add(Row(win, "qad_" + m, m.ToString(), tag++, MenuItems.enADMIN_VALUES.none, m));
			}
		}
		// one after another, prev/next in a ring
		for(int i = 0; i < rows.Count; i++){
			// Row i sits at y = 3 - 0.4i. Prev and next wrap, so with n rows row 0's prev is row
			// n-1's tag and row n-1's next is qadStart's tag 1.
			rows[i].transform.localPosition = new Vector3(0f, 3f - 0.4f * i, 0f);
			rows[i].menu_prev = rows[(i + rows.Count - 1) % rows.Count].menu_tag;
			rows[i].menu_next = rows[(i + 1) % rows.Count].menu_tag;
		}

		// boxes (1-4 unused here)
		GameObject[] boxes = new GameObject[10];
		// Length 10 gives slots to box 5, which GameAdmin opens on result, and to boxes 6 to 9;
		// slots 1 to 4 stay null.
		GameObject grow = boxes[0] = Box(prefabs, "cavGrowth", "Growth");
		// The growth sliders run from 1 to 9 and the stage slider from 1 to 8. Only sldStage has a
		// tag, so the other three get Back/txtCost.
		Sld(grow, "sldSpeed", "Speed", MenuSlider.enVARIANT.speed, null, 1, 9);
		Sld(grow, "sldJump", "Jump", MenuSlider.enVARIANT.jump, null, 1, 9);
		Sld(grow, "sldScale", "Basket", MenuSlider.enVARIANT.scale, null, 1, 9);
		Sld(grow, "sldStage", "Stage", MenuSlider.enVARIANT.lv, "column_stage", 1, 8);
		// Built by hand rather than with Btn. Its sound comes from MenuColumn.SubmitAction, then
		// MenuAction.StartGame and CloseAllMenu run in that order.
		Button start = Ctl(grow, "btnStart", "Start");
		MenuColumn column = start.gameObject.AddComponent<MenuColumn>();
		column.audioClip = Clip("se_submit");
		MenuAction starter = start.gameObject.AddComponent<MenuAction>();
		// Found by the name Box gave its child, so this must come after Box.
		starter.evesys = grow.transform.FindChild("EventSystem").gameObject;
		start.onClick.AddPersistentCall(column, "SubmitAction");
		start.onClick.AddPersistentCall(starter, "StartGame");
		start.onClick.AddPersistentCall(starter, "CloseAllMenu");

		GameObject res = boxes[5] = Box(prefabs, "cavResult", "Result");
		Result result = res.AddComponent<Result>();
		result.objTime = Txt(res, "txtTime", "").gameObject;
		result.objGetMomiji = Txt(res, "txtGetMomiji", "").gameObject;
		result.objHiScore = Txt(res, "txtHiScore", "").gameObject;
		result.objPlayerName = Txt(res, "txtPlayerName", "").gameObject;
		GameObject record = Txt(res, "NewRecord", "NEW RECORD!").gameObject;
		// Starts hidden; HiScoreUpdate holds it as objNewRecord.
		record.SetActive(false);
		HiScoreUpdate hi = res.AddComponent<HiScoreUpdate>();
		hi.objNewRecord = record.transform;
		hi.seHiScoreUpdate = Clip("se_hiscore");
		Btn(res, "btnSubmit", "Submit score", "PushSubmitReady");
		Btn(res, "btnTweet", "Tweet", "OpenTwitter");
		Btn(res, "btnRanking", "Ranking", "OpenRanking");
		// Retry passes "AKI" to SubmitAction.SceneMove, and the alpha of its CameraFade is what
		// Screen prints as fade alpha.
		SubBtn(res, "btnRetry", "Retry", "SceneMove", "AKI").gameObject.AddComponent<CameraFade>();
		// Argument 0 is the box number of cavGrowth.
		SubBtn(res, "btnGrowth", "Growth", "SwitchMenu_on", 0);
		Btn(res, "btnTitle", "Title", "PushScene_TitleMove");

		GameObject nameBox = boxes[6] = Box(prefabs, "cavName", "Your name?");
		GameObject input = Obj("inpName", nameBox);
		Txt(input, "Text", "");
		input.AddComponent<InputField>();
		// InputBox points at inpName, the InputField that "type inpName" fills.
		Btn(nameBox, "btnOK", "OK", "PushSubmitCheck").InputBox = input.transform;
		Btn(nameBox, "btnCancel", "Cancel", "PushAddResult");

		boxes[7] = Box(prefabs, "cavSend", "Send your best score?");
		Btn(boxes[7], "btnSend", "Send", "SendScore");
		Btn(boxes[7], "btnCancel", "Cancel", "PushAddResult");

		string[] said = { "Sent.", "Already sent." };
		// i = 0 builds cavSent in slot 8 and i = 1 builds cavAlreadySent in slot 9. Each OK passes
		// its own slot number to SwitchMenu_off.
		for(int i = 0; i < 2; i++){
			GameObject box = boxes[8 + i] = Box(prefabs, i == 0 ? "cavSent" : "cavAlreadySent", said[i]);
			SubBtn(box, "btnOK", "OK", "SwitchMenu_off", 8 + i);
		}

		// Assigned only after every slot is filled.
		mm.objBox = boxes;
	}
#endregion

#region Helpers
	// GameAdmin (+NetworkManager, SoundManager), FadeCamera, FadeCameaCalled and GUI/MenuManager.
	static MenuManager Common(GameObject wanko){
		GameObject go = Obj("GameAdmin");
		go.AddComponent<AudioSource>();
		go.AddComponent<SoundChanger>().audioType = SoundChanger.enAUDIO.BGM;
		GameAdmin ga = go.AddComponent<GameAdmin>();
		// Both scenes get the same timings: 2 s of ready, 30 s of play and 3 s from time-out to
		// result.
		ga.fltFallMomijiWait = 0.5f;
		ga.fltFallIgaguriWait = 3f;
		ga.fltFallGoldenWait = 5f;
		ga.flgRain = false;
		ga.timReadyWait = 2f;
		ga.timPlayTime = 30f;
		ga.timBadWait = 3f;
		// wanko is null when AKI is built, so objWanko refers to a dog only in the title.
		ga.objWanko = wanko;
		SoundChange sc = go.AddComponent<SoundChange>();
		sc.SoundMain = Clip("bgm_main");
		sc.SoundMenu = Clip("bgm_menu");
		sc.SoundReady = Clip("bgm_ready");
		sc.SoundEnd = Clip("bgm_end");
		sc.SoundBad = Clip("bgm_bad");
		sc.SoundResult = Clip("bgm_result");
		sc.SoundStaffRoll = Clip("bgm_staff");
		sc.SoundEndless = Clip("bgm_endless");
		// RankingUrl is copied here once per scene build.
		Obj("NetworkManager", go).AddComponent<NetworkManager>().strURL = RankingUrl;
		GameObject sound = Obj("SoundManager", go);
		sound.AddComponent<AudioSource>();
		sound.AddComponent<SoundManager>();

		// fade; a later copy removes itself in Awake
		GameObject cam = Obj("FadeCamera");
		cam.AddComponent<Camera>();
		MeshRenderer fx = Obj("fadein effect", cam, 0f, 0f, 1f).AddComponent<MeshRenderer>();
		fx.material = Mat("fade");
		// The fade quad starts disabled, so Screen does not list it until it is enabled.
		fx.enabled = false;
		cam.AddComponent<FadeCamera>().targetRender = fx;
		FadeCameaCalled called = Obj("FadeCameaCalled").AddComponent<FadeCameaCalled>();
		called.texture = Tex("fade_black");
		called.maskTexture = Tex("fade_mask");

		// Placed under GUI so its path is /GUI/MenuManager, the path GameAdmin and Screen look up.
		MenuManager mm = Obj("MenuManager", Obj("GUI")).AddComponent<MenuManager>();
		// Box 0 by default, which is cavAnyKey in the title; AKI overrides it.
		mm.defaultPrefab = 0;
		return mm;
	}

	/// <summary>
	/// Created at the origin, so the local positions of templates equal their world positions.
	/// </summary>
	static GameObject Prefabs(){
		GameObject go = new GameObject("Prefabs");
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// The parent is set before the position, so x, y and z are relative to the parent; without one
	/// they are world coordinates.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, float x = 0f, float y = 0f, float z = 0f){
		GameObject go = new GameObject(name);
		if(parent != null){
			go.transform.parent = parent.transform;
		}
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// These assets carry only a name, which is what Screen prints.
	/// </summary>
	static AudioClip Clip(string name){ return new AudioClip { name = name }; }
	static Material Mat(string name){ return new Material { name = name }; }
	static Texture2D Tex(string name){ return new Texture2D { name = name }; }

	static GameObject Spr(GameObject go, string sprite){
		go.AddComponent<SpriteRenderer>().sprite = new Sprite { name = sprite };
		return go;
	}

	/// <summary>
	/// The collider is w by h by 1 in local units, so the object's scale multiplies it.
	/// </summary>
	static BoxCollider Col(GameObject go, float w, float h){
		BoxCollider c = go.AddComponent<BoxCollider>();
		c.size = new Vector3(w, h, 1f);
		return c;
	}

	static Text Txt(GameObject parent, string name, string text){
		Text t = Obj(name, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}

	static TextMesh TM(GameObject parent, string name, string text, float x, float y, float z){
		TextMesh t = Obj(name, parent, x, y, z).AddComponent<TextMesh>();
		t.text = text;
		return t;
	}

	static void Wall(string name, string tag, float x, float y, float w, float h){
		GameObject go = Obj(name, null, x, y);
		go.tag = tag;
		go.transform.localScale = new Vector3(w, h, 2f);
		Col(go, 1f, 1f);
	}

	/// <summary>
	/// Spawners sit at (0, 4) and are 8 wide through their scale.
	/// </summary>
	static GameObject Spawner(string name){
		GameObject go = Obj(name, null, 0f, 4f);
		go.transform.localScale = new Vector3(8f, 1f, 1f);
		return go;
	}

	static GameObject Leaf(GameObject prefabs, string name, fall_momiji.enTYPE type, GameObject popup, AudioClip seGet){
		GameObject go = Spr(Obj(name, prefabs), name);
		Rigidbody rb = go.AddComponent<Rigidbody>();
		rb.useGravity = false;
		rb.drag = 55f;
		Col(go, 0.3f, 0.3f).isTrigger = true;
		fall_momiji fm = go.AddComponent<fall_momiji>();
		fm.seGet = seGet;
		fm.explosion = popup;
		fm.flgType = type;
		return go;
	}

	/// <summary>
	/// Clouds sit at z 3, and each cloud's defaultPosition is x 6 at its own height.
	/// </summary>
	static GameObject Cloud(GameObject parent, string name, Sprite sprite, float x, float y){
		GameObject go = Obj(name, parent, x, y, 3f);
		go.AddComponent<SpriteRenderer>().sprite = sprite;
		go.AddComponent<MoveCloud>().defaultPosition = new Vector3(6f, y, 3f);
		return go;
	}

	// MenuItems row: label, txtSub, txtNext and the two arrows.
	static MenuItems Row(GameObject win, string name, string label, int tag,
			MenuItems.enADMIN_VALUES variable, MenuItems.enSUBMIT_MENU submit){
		// Every row gets sub_min 1 and sub_max 9. Its children lie left to right: left arrow at
		// 0.7, txtSub at 1, right arrow at 1.3, txtNext at 1.6.
		MenuItems row = TM(win, name, label, 0f, 0f, 0f).gameObject.AddComponent<MenuItems>();
		row.menu_tag = tag;
		row.subVariable = variable;
		row.submit_menu = submit;
		row.sub_min = 1;
		row.sub_max = 9;
		TM(row.gameObject, "txtSub", "", 1f, 0f, 0f);
		TM(row.gameObject, "txtNext", "", 1.6f, 0f, 0f);
		Obj("qudArrowLeft", row.gameObject, 0.7f).AddComponent<MeshRenderer>().material = Mat("arrow_left");
		Obj("qudArrowRight", row.gameObject, 1.3f).AddComponent<MeshRenderer>().material = Mat("arrow_right");
		return row;
	}

	// Box prefab: BoxAdmin, Animator (Fadeout -> Box_Destroy), AudioSource, MenuBox, MenuCamera, EventSystem.
	static GameObject Box(GameObject prefabs, string name, string message){
		// Each box holds its own MenuCamera and EventSystem, and the Animator runs Box_Destroy 0.5
		// s into Fadeout. A null message adds no txtMessage, as in cavTitle.
		GameObject box = Obj(name, prefabs);
		BoxAdmin admin = box.AddComponent<BoxAdmin>();
		admin.seSelected = Clip("se_select");
		admin.seSubmit = Clip("se_submit");
		box.AddComponent<Animator>().AddClipEvent("Fadeout", 0.5f, "Box_Destroy");
		box.AddComponent<AudioSource>();
		MenuBox mb = box.AddComponent<MenuBox>();
		mb.MoveTime = 1f;
		mb.flgMove = false;
		Obj("MenuCamera", box).AddComponent<Camera>();
		Obj("EventSystem", box).AddComponent<EventSystem>();
		if(message != null){
			Txt(box, "txtMessage", message);
		}
		return box;
	}

	// A control in a box: Button, AudioSource, MenuSound and its label.
	static Button Ctl(GameObject box, string name, string label){
		// The label child is always named Text, beside an AudioSource and a MenuSound tied to the
		// box.
		GameObject go = Obj(name, box);
		Button btn = go.AddComponent<Button>();
		go.AddComponent<AudioSource>();
		go.AddComponent<MenuSound>().objBox = box;
		Txt(go, "Text", label);
		return btn;
	}

	// Button that sounds with MenuAction (SubmitAction in the title, PlaySE in the game), then calls
	// the MenuAction methods given.
	static MenuAction Btn(GameObject box, string name, string label, params string[] actions){
		// The sound call goes in first, so strButtonSound must already be set. With no actions the
		// button only sounds, and Call can append more.
		Button btn = Ctl(box, name, label);
		MenuAction ma = btn.gameObject.AddComponent<MenuAction>();
		ma.audioClip = Clip("se_submit");
		btn.onClick.AddPersistentCall(ma, strButtonSound);
		foreach(string a in actions){
			btn.onClick.AddPersistentCall(ma, a);
		}
		return ma;
	}

	// Button that sounds with SubmitAction.PlaySE, then calls one SubmitAction method.
	static SubmitAction SubBtn(GameObject box, string name, string label, string method, object argument){
		// Unlike Btn, the second call carries an argument, such as a scene name or a box number.
		Button btn = Ctl(box, name, label);
		SubmitAction sa = btn.gameObject.AddComponent<SubmitAction>();
		sa.audioClip = Clip("se_submit");
		btn.onClick.AddPersistentCall(sa, "PlaySE");
		btn.onClick.AddPersistentCall(sa, method, argument);
		return sa;
	}

	/// <summary>
	/// Appended after the calls already on the button.
	/// </summary>
	static void Call(MenuAction button, Object target, string method){
		button.GetComponent<Button>().onClick.AddPersistentCall(target, method);
	}

	// Slider in a box: child MenuSlider, with Back/txtCost when it costs leaves (no tag); a change
	// calls SliderChange.
	static GameObject Sld(GameObject box, string name, string label, MenuSlider.enVARIANT variant,
			string tag, int min, int max){
		// wholeNumbers makes the slider move in whole steps between min and max.
		GameObject go = Obj(name, box);
		Slider s = go.AddComponent<Slider>();
		s.minValue = min;
		s.maxValue = max;
		s.wholeNumbers = true;
		MenuSound sound = go.AddComponent<MenuSound>();
		sound.stage = go;
		sound.objBox = box;
		Txt(go, "Label", label);
		MenuSlider ms = Obj("MenuSlider", go).AddComponent<MenuSlider>();
		ms.flgVariant = variant;
		ms.objBox = box;
		// A tagged MenuSlider (column_volme, column_stage) gets no Back/txtCost.
		if(tag != null){
			ms.gameObject.tag = tag;
		}else{
			Txt(Obj("Back", ms.gameObject), "txtCost", "");
		}
		s.onValueChanged.AddPersistentCall(ms, "SliderChange");
		return go;
	}
#endregion
}
