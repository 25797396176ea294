/*
 * Runs one round's mode sequence and keeps the score and the saved progress and settings. Awake
 * loads the saved values from PlayerPrefs, with defaults for missing keys, and Start enters menu
 * mode. Update moves ready to main after timReadyWait, main to bad when the time left runs out,
 * and bad to result after timBadWait; other changes come only through calls to SetGameMode.
 * SetGameMode restarts the mode timer and sets up the new mode: a fresh round on ready, player
 * values from growth levels on main, and a save plus box 5 on result. It then swaps the sound.
 */
using UnityEngine;

/// <summary>
/// Holds the game mode, the score and the saved data. The saved values are loaded in Awake and
/// written under their own names by DataSave.
/// </summary>
public class GameAdmin : MonoBehaviour {

	public enum enGAMEMODE {
		fadeIn,		// フェードイン
		menu,		// メニュー
		ready,		// レディー
		main,		// メイン(遊び中)
		end,		// エンド
		bad,		// バッド(時間切れ)
		result,		// リザルト
		staff,		// スタッフロール
	}
	public enGAMEMODE flgGameMode;

	// 保存データ
	public int intMomijiTotal;			// 所持紅葉数
	public int intMomijiHiScore;		// ハイスコア
	public int flgHiScore;				// 0:未送信 1:送信済み
	public int intMenuMaxLv;			// 選べるステージの上限
	public int intMenuLv;				// ステージ
	public int intMenuSpeed;			// 成長：速度
	public int intMenuJump;				// 成長：ジャンプ
	public int intMenuScale;			// 成長：カゴの大きさ
	public int intAudioSE;				// SE音量 0..10
	public int intAudioBGM;				// BGM音量 0..10
	public string strPlayerName;		// プレイヤー名

	// プレイ中
	public int intMomijiCount;			// 今回の紅葉数
	public float timGameTime;			// 経過時間
	public float timLeftTime;			// 残り時間
	/// <summary>
	/// Reset to zero by every SetGameMode, so the ready and bad waits count from the start of their
	/// mode.
	/// </summary>
	private float timModeTime;			// 今のモードの経過時間

	// 成長から決まるプレイヤーの値
	public float fltPlMoveSpeedMax;
	public float fltPlJumpPower;
	public float fltPlScale;

	// シーンの設定
	public float fltFallMomijiWait;
	public float fltFallIgaguriWait;
	public float fltFallGoldenWait;
	public bool flgRain;
	public float timReadyWait;			// レディーの長さ
	public float timPlayTime;			// 遊べる時間
	public float timBadWait;			// 時間切れからリザルトまで
	public GameObject objWanko;			// 犬のPrefab

	void Awake () {
		// Loading in Awake puts the saved values in place before Start switches to menu.
		DataLoad();
	}

	void Start () {
		SetGameMode(enGAMEMODE.menu);
	}

	void Update () {
		// Grows in every mode, including those Update does not act on.
		timModeTime += Time.deltaTime;
		switch(flgGameMode){
		case enGAMEMODE.ready:
			if(timModeTime >= timReadyWait){
				SetGameMode(enGAMEMODE.main);
			}
			break;
		case enGAMEMODE.main:
			timGameTime += Time.deltaTime;
			timLeftTime -= Time.deltaTime;
			// Main ends when the time left reaches zero. With timPlayTime 30 that is 30 s in, or
			// later by whatever AddTime added.
			if(timLeftTime <= 0f){
				SetGameMode(enGAMEMODE.bad);
			}
			break;
		case enGAMEMODE.bad:
			if(timModeTime >= timBadWait){
				SetGameMode(enGAMEMODE.result);
			}
			break;
		}
	}

	// モード変更
	public void SetGameMode(enGAMEMODE mode){
		flgGameMode = mode;
		timModeTime = 0f;

		switch(mode){
		case enGAMEMODE.ready:
			// Each ready starts a fresh round. The count and elapsed time are zeroed and the full
			// play time is restored before BackChange gets the chosen stage.
			intMomijiCount = 0;
			timGameTime = 0f;
			timLeftTime = timPlayTime;
			GameObject.Find("BackChange").GetComponent<BackChange>().ChangeBackGround(intMenuLv);
			break;
		case enGAMEMODE.main:
			// 成長Lv1でplMoveの初期値4、1Lvごとに0.5
			fltPlMoveSpeedMax = 4f + (intMenuSpeed - 1) * 0.5f;
			fltPlJumpPower = 4f + (intMenuJump - 1) * 0.5f;
			fltPlScale = 4f + (intMenuScale - 1) * 0.5f;
			GameObject.Find("EnemyManager").GetComponent<EnemyManager>().ChangeFallWait(EnemyManager.enENEMY.golden, fltFallGoldenWait);
			break;
		case enGAMEMODE.result:
			// Saved before box 5, the result box, is opened.
			DataSave();
			GameObject.Find("/GUI/MenuManager").GetComponent<MenuManager>().AddBox(5);
			break;
		}

		// Runs for every mode change, including modes with no case above.
		GetComponent<SoundChange>().SwapSound();
	}

	// 保存
	public void DataSave(){
		PlayerPrefs.SetInt("intMomijiTotal", intMomijiTotal);
		PlayerPrefs.SetInt("intMomijiHiScore", intMomijiHiScore);
		PlayerPrefs.SetInt("flgHiScore", flgHiScore);
		PlayerPrefs.SetInt("intMenuMaxLv", intMenuMaxLv);
		PlayerPrefs.SetInt("intMenuLv", intMenuLv);
		PlayerPrefs.SetInt("intMenuSpeed", intMenuSpeed);
		PlayerPrefs.SetInt("intMenuJump", intMenuJump);
		PlayerPrefs.SetInt("intMenuScale", intMenuScale);
		PlayerPrefs.SetInt("intAudioSE", intAudioSE);
		PlayerPrefs.SetInt("intAudioBGM", intAudioBGM);
		PlayerPrefs.SetString("strPlayerName", strPlayerName);
	}

	// 読み込み：無ければ初期値
	void DataLoad(){
		// Each key falls back on its own default when absent: levels 1, volumes 7, counts and flag
		// 0, and an empty name.
		intMomijiTotal = PlayerPrefs.GetInt("intMomijiTotal", 0);
		intMomijiHiScore = PlayerPrefs.GetInt("intMomijiHiScore", 0);
		flgHiScore = PlayerPrefs.GetInt("flgHiScore", 0);
		intMenuMaxLv = PlayerPrefs.GetInt("intMenuMaxLv", 1);
		intMenuLv = PlayerPrefs.GetInt("intMenuLv", 1);
		intMenuSpeed = PlayerPrefs.GetInt("intMenuSpeed", 1);
		intMenuJump = PlayerPrefs.GetInt("intMenuJump", 1);
		intMenuScale = PlayerPrefs.GetInt("intMenuScale", 1);
		intAudioSE = PlayerPrefs.GetInt("intAudioSE", 7);
		intAudioBGM = PlayerPrefs.GetInt("intAudioBGM", 7);
		strPlayerName = PlayerPrefs.GetString("strPlayerName", "");
	}

	// 紅葉ゲット
	public void AddScore(){
		// Both the round count and the total rise; the total reaches PlayerPrefs only at the next
		// DataSave.
		intMomijiCount++;
		intMomijiTotal++;
	}

	// 残り時間を増やす
	public void AddTime(float sec){
		timLeftTime += sec;
	}

	// 成長に必要な紅葉数：MenuMainと同じ、Lv9からはMAX(-1)
	public int MenuCost(int level){
		// Level 1 costs 10, 2 costs 20, 3 costs 45, 5 costs 75, 6 costs 150 and 8 costs 200; level
		// 9 and above give -1.
		if(level >= 9){
			return -1;
		}
		if(level < 3){
			return level * 10;
		}
		return level * (level < 6 ? 15 : 25);
	}

	// 所持紅葉数の再描画
	public void UpdateDrawMomiji(){
		GameObject objTotal = GameObject.Find("txtTotalMomiji");
		if(objTotal){
			objTotal.GetComponent<TextMesh>().text = intMomijiTotal.ToString();
		}
	}

	public void SetPlayerName(string name){
		strPlayerName = name;
	}

	// 犬の登場
	public void AddWanko(){
		// The copy takes the template's world position and has no parent.
		Instantiate(objWanko, objWanko.transform.position, Quaternion.identity);
	}
}
