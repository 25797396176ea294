/*
 * Writes the elapsed time, momiji count, high score and player name from GameAdmin into Text or
 * InputField objects. At Start it also moves the text and button panels to their configured local
 * positions. DrawingRun is public so that HiScoreUpdate can redraw after it stores a new record.
 * GetObjects must run before DrawingRun, because the drawing reads mngAdmin.
 */
using UnityEngine;

public class Result : MonoBehaviour {

//-----------------------------------------------------------------------------
// 基本情報関連
//-----------------------------------------------------------------------------
	public GameObject objTime;						// TEXT：経過時間
	public GameObject objGetMomiji;					// TEXT：もみじポイント
	public GameObject objHiScore;					// TEXT：ハイスコア
	public GameObject objPlayerName;				// INPUT：プレイヤー名

//-----------------------------------------------------------------------------
// その他
//-----------------------------------------------------------------------------
	private float timWaiting;						// 待機時間(@秒になるまでInputを表示)
	private GameAdmin mngAdmin;						// ゲーム管理
	private NetworkManager mngNetwork;				// ネットワークマネージャー

	private MenuManager mngMenu;					// メニューマネージャー

	public Transform objPanel_Texts;				// オブジェクト：Timeを囲むPanelのパスまで含めた指定。
	/// <summary>
	/// This value is applied as objPanel_Texts.localPosition in Start_DefaultPanels.
	/// </summary>
	public Vector3 Texts_pos;						// デフォルト配置
	public Transform objPanel_Buttons;				// オブジェクト：ボタンを囲むPanelのパスまで含めた指定。
	public Vector3 Buttons_pos;						// デフォルト配置


//-----------------------------------------------------------------------------
// 初期化処理群
//-----------------------------------------------------------------------------
	// 初期化
	void Start () {
		// 各種情報を取得
		timWaiting = 0f;
		GetObjects();
		// If "/GameAdmin" is not found, mngAdmin stays null and DrawingRun fails on its first
		// line.
		DrawingRun();

		// デフォルト情報を登録
		Start_DefaultPanels();
	}

	// 各シーンに移動する時のオブジェクト配置設定
	private void Start_DefaultPanels(){

		// Time
		if(objPanel_Texts){
			// The panel moves only if it is assigned.
			objPanel_Texts.localPosition = Texts_pos;	// 指定オブジェクトをTop画面に設置
		}

		// Button
		if(objPanel_Buttons){
			objPanel_Buttons.localPosition = Buttons_pos;	// 指定オブジェクトをTop画面に設置
		}
	}

//-----------------------------------------------------------------------------
// Objects関連
//-----------------------------------------------------------------------------
	// 各種オブジェクト取得
	private void GetObjects(){

		// マネージャー取得
		Transform obj = transform.Find("/GameAdmin");
		if(obj){
			mngAdmin = obj.GetComponent<GameAdmin>();
		}

		obj = transform.Find("/GameAdmin/NetworkManager");
		if(obj){
			mngNetwork = obj.GetComponent<NetworkManager>();
		}

		obj = transform.Find("/GUI/MenuManager");
		if(obj){
			mngMenu = obj.GetComponent<MenuManager>();
		}
	}

	// 毎フレーム呼ばれる
	void Update () {
	}

//-----------------------------------------------------------------------------
// 描画関連
//-----------------------------------------------------------------------------
	// 表示の更新
	public void DrawingRun(){
		// Formatting with "f2" gives two decimals, so a time of 7.5 is shown as "7.50".
		UpdateText(objTime, mngAdmin.timGameTime.ToString("f2"));		// TIME
		UpdateText(objGetMomiji, mngAdmin.intMomijiCount.ToString());	// Momiji
		UpdateText(objHiScore, mngAdmin.intMomijiHiScore.ToString());	// HiScore
		UpdateText(objPlayerName, mngAdmin.strPlayerName);				// Player Name
	}

	// Text/Inputの更新
	private void UpdateText(GameObject obj, string str){
		
		// A UI field left unassigned is skipped without a log.
		if(!obj){
			return;
		}
		
		// Text/InputField
		UnityEngine.UI.Text text = obj.GetComponent<UnityEngine.UI.Text>();
		UnityEngine.UI.InputField inpText = obj.GetComponent<UnityEngine.UI.InputField>();
		
		// 値セット
		if(text){
			// A Text component wins when both are present; the InputField gets the value only when
			// there is no Text.
			text.text = str;
		}else if(inpText){
			inpText.value = str;
		}else{
			Debug.Log("★エラー：Text/Inputが存在しません。" + obj.name);
		}
	}
	
}
