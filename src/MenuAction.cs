/*
 * Holds the button handlers for the menu UI. Handlers that touch a manager first call GetObjects
 * to resolve the admin, network and menu managers by hierarchy path. Most then fade out every box
 * under the menu manager through CloseAllMenu and open the next box by its prefab index in
 * MenuManager. The class also submits the high score through the network manager and saves it
 * through the admin. It opens the ranking and tweet pages in a way that depends on the player
 * platform, fades between scenes, quits after a delay and plays a click sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuAction : MonoBehaviour {
	
	public AudioClip audioClip;			//Attach する AudioClip
	public Transform InputBox;
	public Texture FadeTexture;
	
	/// <summary>
	/// These three are filled only by GetObjects. A path that isn't found leaves the field at its
	/// earlier value, which is null until a lookup succeeds.
	/// </summary>
	private GameAdmin mngAdmin ;
	private NetworkManager mngNetwork  ;
	private MenuManager mngMenu ;
	
	public GameObject evesys ;
	
	private AudioSource AudioSE;			//AudioSource 格納用変数


	// Use this for initialization
	void Start () {
	
	}
	
	//初期化
	void GetObjects(){
		
		//Get GameAdmin
		Transform Admin = transform.Find("/GameAdmin");
		if(Admin){
			mngAdmin = Admin.GetComponent<GameAdmin>();
		}
		
		//Get Network
		Admin = transform.Find("/GameAdmin/NetworkManager");
		if(Admin){
			mngNetwork = Admin.GetComponent<NetworkManager>();
		}
		
		//Get Menu
		Admin = transform.Find("/GUI/MenuManager");
		if(Admin){
			mngMenu = Admin.GetComponent<MenuManager>();
		}
	}
	
	//------------------//
	//　ゲームスタート　//
	//------------------//

	public void StartGame(){
		
		// Sets the admin to ready mode, then deactivates the event system object so menu input
		// stops.
		GetObjects();
		
		//ゲームモードセット
		mngAdmin.SetGameMode(GameAdmin.enGAMEMODE.ready);
		
		if(evesys){
			evesys.SetActiveRecursively(false);
		}
	}
	
	//------------------//
	//　メニュー追加　　//
	//------------------//
	
	//初期画面表示
	public void PushAdd_AnyKey(){
		GetObjects();
		
		//すべてのメニューをCloseする
		CloseAllMenu();
		
		// The number is an index into MenuManager.objBox. Closing all boxes first means the new
		// box becomes the only one that isn't fading.
		mngMenu.AddBox(0);
	}
	
	//メニュー表示
	public void PushAdd_MenuTitle(){
		GetObjects();
		
		//すべてのメニューをCloseする
		CloseAllMenu();
		
		mngMenu.AddBox(1);
		Debug.Log("★Title生成");
	}
	
	//オプション表示
	public void PushAdd_OptionTitle(){
		GetObjects();
		
		//すべてのメニューをCloseする
		CloseAllMenu();
		
		mngMenu.AddBox(2);
	}
	
	//成長リセット確認１表示
	public void PushAdd_Delete1_Title(){
		GetObjects();
		
		//すべてのメニューをCloseする
		CloseAllMenu();
		
		mngMenu.AddBox(3);
	}
	
	//成長リセット確認２表示
	public void PushAdd_Delete2_Title(){
		GetObjects();
		
		//すべてのメニューをCloseする
		CloseAllMenu();
		
		mngMenu.AddBox(4);
	}
	

	//成長リセット確認３表示
	public void PushAdd_Delete3_Title(){
		GetObjects();
		
		//すべてのメニューをCloseする
		CloseAllMenu();
		
		mngMenu.AddBox(5);
	}
	
	//成長リセット確認４メニュー表示
	public void PushAdd_Delete4_Title(){
		GetObjects();
		
		//すべてのメニューをCloseする
		CloseAllMenu();
		
		//メニューを表示	
		mngMenu.AddBox(1);	//MENUボックス
		// Boxes are added in order, so box 6 is instantiated last and is the one MenuManager
		// treats as active.
		mngMenu.AddBox(6);	//リセットDONE
		
	}
	
	//成長リセット
	public void PushAllDelete(){
		// Clears every PlayerPrefs key, not only growth data.
		PlayerPrefs.DeleteAll();
	}
	
	//リザルトの登録をキャンセルした時のリザルトボックス
	public void PushAddResult(){
		Debug.Log("● リザルトの表示（キャンセル時） - PushSubmitReady");
		
		GetObjects();
		
		//すべてのメニューをCloseする
		CloseAllMenu();
		
		mngMenu.AddBox(5) ;
		
	}
	
	//----------------//
	//　スコア処理　　//
	//----------------//
	
	
	//スコアアップ判定
	public void PushSubmitReady(){
		Debug.Log("● ハイスコア送信準備 - PushSubmitReady");
		
		GetObjects();
		
		//登録ずみのチェック
		int flg = mngAdmin.flgHiScore;
		
		Debug.Log("★送信flg : " +  flg);
		// A flgHiScore of 0 means no score has been sent yet; SendScore sets it to 1 after a
		// successful send. When it is 1, box 9 is added without closing the open boxes.
		if(flg == 0){
			
			//すべてのメニューをCloseする
			CloseAllMenu();
			
			//送信できます。
			mngMenu.AddBox(6);
		}
		else{
			mngMenu.AddBox(9);	//送信済みです。
		}
	}
	
	//送信確認
	public void PushSubmitCheck(){
		Debug.Log("● ハイスコア送信確認 - PushSubmitCheck");
		
		Debug.Log("●test_input: " + InputBox );
		
		GetObjects();
		
		// The typed name is stored on the admin before the ranking box opens, because SendScore
		// reads it back from strPlayerName.
		mngAdmin.SetPlayerName( GetPlayerName(InputBox) );
		
		//すべてのメニューをCloseする
		CloseAllMenu();
		
		//送信できます。
		mngMenu.AddBox(7);	//ランキングボックス
	}

	
	
	//----------------//
	//　URL OPEN　　　//
	//----------------//
	//ランキングページを開く
	public void OpenRanking(){
		
		//■PC ver:
		if(Application.platform == RuntimePlatform.WindowsPlayer)
		{
			Application.OpenURL("http://game.example/moyaji_ranking.html");
		
		}
		//■Web Low ver:
		else if(Application.platform == RuntimePlatform.WindowsWebPlayer )
		{
			// The Windows web player opens the page in a new tab through JavaScript run by the
			// hosting page; the other branches use OpenURL.
			Application.ExternalEval("window.open('http://game.example/moyaji_ranking.html'," + "'_blank'" + ")");
		
		}else{
			Application.OpenURL("http://game.example/moyaji_ranking.html");
		}
	}
	
	//ツイートを開く
	public void OpenTwitter(){
		GetObjects();
		
		//紅葉数
		int val = mngAdmin.intMomijiCount;
		
		//秒数
		float time = mngAdmin.timGameTime;
		// Truncates to two decimals: 12.3456 becomes 1234.56, then 1234, then 12.34.
		time *= 100 ;
		time = Mathf.Floor(time);
		time /= 100;
		
		//文章を作る
		string href = "　【もみじ親父】 " + time + " 秒間に " + val +" 枚の紅葉を集めました。ホクホク。　／　http://game.example/moyaji.html #moyaji" ;
		
		//URL変換
		string url = "http://twitter.com/intent/tweet?text=" + WWW.EscapeURL(href);
		
		//■PC ver:
		if(Application.platform == RuntimePlatform.WindowsPlayer)
		{
			Application.OpenURL(url);
		
		}
		//■Web Low ver:
		else if(Application.platform == RuntimePlatform.WindowsWebPlayer )
		{
			// url was escaped with EscapeURL above, and is inserted here into a JavaScript string
			// literal.
			Application.ExternalEval("window.open('" + url + "', '_blank')");
		
		}else{
			Application.OpenURL(url);
		}
	}
	
	
	//プレイヤーネーム取得
	string GetPlayerName(Transform input){
		
		// With no input box assigned, a fixed default name is used.
		if(!input){
			return "もやじ" ;
		}
		
		// Expects the input box to have a child named "Text" carrying a Text component.
		string name = input.FindChild("Text").GetComponent<Text>().text;
		
		return name;
	}
	
	
	//送信
	public void SendScore(){
		Debug.Log("SendScore");
		
		GetObjects();
		
		//送信準備
		int hi = mngAdmin.intMomijiHiScore ;
		string name = mngAdmin.strPlayerName ;
		
		//送信呼びだし
		if(mngNetwork.SendHiScore(hi , name , 0) == 1){
			mngAdmin.flgHiScore = 1;
		}
		
		//すべてのメニューをCloseする
		CloseAllMenu();
		
		//Resultのみを表示
		mngMenu.AddBox(5) ;
		// Box 5 is added before box 8, so box 8 becomes the active box.
		mngMenu.AddBox(8) ;	//送信完了
		
		// Saves regardless of the send result, which persists flgHiScore when it was set.
		mngAdmin.DataSave();
	}
	
	
	//---------------//
	//  シーン処理   //
	//---------------//
	
	//Scene移動->AKITITLE
	public void PushScene_TitleMove(){
		float m_Time = 1.0f;		//フェード時間
		string Scene_Name = "AKI_TITLE" ;
		
		// The scene loads inside the fade-out completion callback, so the switch happens once the
		// screen is covered. Fade-in is then started from the same singleton.
		SingletonMonoBehaviour<FadeCamera>.Instance.FadeOut(m_Time, delegate(){
			Application.LoadLevel(Scene_Name);    //ロード後リトライ シーンを読み込む
			
			//フェードイン開始（引数　m_Time　秒数でフェードイン）
			SingletonMonoBehaviour<FadeCamera>.Instance.FadeIn(m_Time, delegate(){
				return ;
			});
		});
	}
	
	//Scene移動->MAIN_GAME Start
	public void PushScene_MainMove(){
		Debug.Log("PushScene");
		float m_Time = 1.0f;		//フェード時間
		string Scene_Name = "AKI" ;
		
		SingletonMonoBehaviour<FadeCamera>.Instance.FadeOut(m_Time, delegate(){
			Application.LoadLevel(Scene_Name);    //ロード後リトライ シーンを読み込む
			
			//フェードイン開始（引数　m_Time　秒数でフェードイン）
			SingletonMonoBehaviour<FadeCamera>.Instance.FadeIn(m_Time, delegate(){
				return ;
			});
		});
	}
	
	//ゲーム終了
	public void PushGameQuit(){

		float QuitTime = 2.0f ;
		// If the player object isn't found, the quit still goes ahead, just without the animation.
		GameObject objDog = GameObject.Find("/BOX_TITLE/player");
		if(objDog){
			Animator anime = objDog.GetComponent<Animator>();
			anime.SetBool("Flied",true);
		}
		
		// Invoke calls ExitGame by name after 2 seconds, which leaves time for the animation;
		// renaming ExitGame would silently stop the quit.
		Invoke("ExitGame",QuitTime);
		
	}
	
	//ゲーム終了
	void ExitGame(){
		Application.Quit();
	}
	
	
	//SE再生
	public void PlaySE(){
		SetAudio();
		// SetAudio runs on every press, fetching the AudioSource on this object again each time.
		AudioSE.Play();
	}
	
	//メニュースイッチ
	public void CloseAllMenu(){
		// mngMenu must already have been set by an earlier GetObjects call.
		Transform TrmMenu = mngMenu.transform ;
		Debug.Log("●CloseAllMenu 開始: " + TrmMenu.name.ToString());
		
		//すべてのBoxをフェードアウト
		for(int i = 0 ;i < TrmMenu.childCount;i++){
			Transform Child = TrmMenu.GetChild(i);
			Debug.Log("AllClose: " + Child.name.ToString());
			BoxAdmin CBox = Child.GetComponent<BoxAdmin>();
			if(CBox ){
				CBox.AnimeChange_fadeout();
			}
		}
	}
	
	//リセット
	public void ResetScene(){
		 // Reloads the current scene by its index.
		 Application.LoadLevel(Application.loadedLevel);    //現在のシーンを再実行 リトライ
	}
	
	
	//決定ボタン
	public void SubmitAction(){
		Debug.Log("SubmitAction");
		SetAudio();
		//再生
		AudioSE.Play();
		
	}
	
	//音ソース取得
	void SetAudio(){
		AudioSE = gameObject.GetComponent<AudioSource>();
		// The clip is assigned only when both exist; otherwise the AudioSource keeps whatever clip
		// it already has.
		if(AudioSE  && audioClip ){
			AudioSE.clip = audioClip;                 //AudioClipを AudioSourceにセット
		}
	}
	
}
