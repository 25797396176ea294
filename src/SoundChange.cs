using UnityEngine;

// SEに使用する場合は消失に注意！ObjectManagerに渡したほうが良いかも。

public class SoundChange : MonoBehaviour {

	// 各シーンBGM
	public AudioClip SoundMain;								// メイン(遊び中)
	public AudioClip SoundMenu;								// メニュー
	public AudioClip SoundReady;							// レディー
	public AudioClip SoundEnd;								// エンド
	public AudioClip SoundBad;								// バッド
	public AudioClip SoundResult;							// リザルト
	public AudioClip SoundStaffRoll;						// スタッフロール
	public AudioClip SoundEndless;							// エンドレス

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	// シーンに応じたBGM変更
	public void SwapSound(){

		// ゲームのモードを取得。
		GameAdmin game = GameObject.Find("/GameAdmin").GetComponent<GameAdmin>();


		// Clips are chosen by the name of flgGameMode, so renaming an enum member silently stops
		// its case from matching.
		Debug.Log("BGM変更：" + game.flgGameMode.ToString());

		// モードで分岐
		switch (game.flgGameMode.ToString()) {
		// fadeIn keeps the current clip playing.
		case "fadeIn":	// フェードイン：何もしない
			return;
		case "menu":	// メニュー
			audio.clip = SoundMenu;
			break;
		case "ready":	// レディー
			audio.clip = SoundReady;
			break;
		case "main":	// メイン(遊び中)
			audio.clip = SoundMain;
			// エンドレスモードの場合、音を変える
			if(game.intMenuLv == 8){
				audio.clip = SoundEndless;
			}
			break;
		case "end":		// エンド
			audio.clip = SoundEnd;
			break;
		case "bad":		// バッド
			audio.clip = SoundBad;
			break;
		case "result":	// リザルト
			audio.clip = SoundResult;
			break;	
		case "staff":	// スタッフロール
			audio.clip = SoundStaffRoll;
			// A mode with no case keeps the previous clip, which is then replayed.
			break;	
		}

	// BGM再生
	audio.Play();

	}
}
