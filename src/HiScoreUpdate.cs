/*
 * After a delay, checks once whether GameAdmin's current momiji count beats the stored high score.
 * On a new record it saves the new best, plays the record SE, asks the Result component on the
 * same object to redraw, and shows the NewRecord object. The check runs only once per object,
 * whatever its outcome. Start must run GetObjects first, because TimeCheck and Start use the
 * managers found there.
 */
using UnityEngine;

public class HiScoreUpdate : MonoBehaviour {

	public Transform objNewRecord = null;				// オブジェクト：NewRecord

	public AudioClip seHiScoreUpdate = null;			// オーディオ：ハイスコア更新SE

	private GameAdmin mngAdmin;							// ゲーム管理
	private NetworkManager mngNetwork;					// ネットワークマネージャー
	private MenuManager mngMenu;						// メニューマネージャー
	private SoundManager mngSound;						// サウンドマネージャー

	/// <summary>
	/// With the default of -1 the first Update already passes the updateTime &lt; timWaiting test,
	/// since timWaiting is at least 0 after adding deltaTime. A value of 2 waits until more than 2
	/// seconds have built up.
	/// </summary>
	public float updateTime = -1f;						// スコア更新時間(-1：最初のみ)
	private float timWaiting;							// 経過時間

	private bool isHiScore;								// ハイスコア更新済み？

	private AudioSource audioSource;					// オーディオ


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

		obj = transform.Find("/GameAdmin/SoundManager");
		if(obj){
			mngSound = obj.GetComponent<SoundManager>();
		}
		
	}

	private void Start(){
		GetObjects();
		timWaiting = 0f;
		isHiScore = false;

		audioSource = gameObject.GetComponent<AudioSource>();
		// mngSound is filled by GetObjects just above, so the lookups must come before this call.
		mngSound.SoundUpdate(transform);
	}

	// Update is called once per frame
	private void Update () {
		TimeCheck();
	}

//-----------------------------------------------------------------------------
// タイム関連
//-----------------------------------------------------------------------------
	// タイムチェック
	private void TimeCheck(){
		if(isHiScore){
			// 更新済みなら何もしない
			return;
		}

		// タイマースタート
		timWaiting += Time.deltaTime;
		if(updateTime < timWaiting){
			// 指定時間を超えたらハイスコアチェック
			if(HiScoreCheck()){
				AudioPlay_HiScore();
				DrawUpdate();
				DrawNewRecord();
				// This line is reached only on the new-record path; when there is no new record,
				// GameAdmin.flgHiScore keeps its value.
				mngAdmin.flgHiScore = 0;
			}
			// Set whether or not a record was beaten, so the early return in TimeCheck stops any
			// later comparison.
			isHiScore = true;
		}
	}

//-----------------------------------------------------------------------------
// 共通処理
//-----------------------------------------------------------------------------
	// ハイスコア更新
	public bool HiScoreCheck(){
		int intNowCount = mngAdmin.intMomijiCount;
		int intHiScore = mngAdmin.intMomijiHiScore;
		// The test is strictly greater, so a tie is not a record: a count of 12 against a best of
		// 12 returns false.
		if(intNowCount > intHiScore){
			mngAdmin.intMomijiHiScore = intNowCount;				// HiScore更新
			// The new best is written into GameAdmin before DataSave, so the save includes it.
			mngAdmin.DataSave();									// Save
			Debug.Log("ハイスコア更新");

			return(true);
		}

		return(false);
	}

//-----------------------------------------------------------------------------
// 描画関連
//-----------------------------------------------------------------------------

	// 各シーンに応じた画像を更新
	private bool DrawUpdate(){
		// Because this runs after HiScoreCheck has stored the new best, Result re-reads GameAdmin
		// and shows the updated high score. If Result is not on this object, TimeCheck ignores the
		// false return.
		Result result = GetComponent<Result>();

		if(result){
			result.DrawingRun();
		}else{
			Debug.Log("★エラー：Resultが見つかりません。" + this.name);
			return(false);
		}
		return(true);
	}

	// New Recordを表示
	void DrawNewRecord(){
		// SetActiveRecursively activates objNewRecord together with all of its children.
		objNewRecord.gameObject.SetActiveRecursively(true);
	}

//-----------------------------------------------------------------------------
// 効果音制御
//-----------------------------------------------------------------------------

	// ハイスコア更新時のSEを始める
	private bool AudioPlay_HiScore(){

		//SEをセットして再生
		audioSource.clip = seHiScoreUpdate;
		// Replacing the clip and calling Play restarts this source with the record SE.
		audioSource.Play();
		return(true);
	}

}
