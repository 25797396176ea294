using UnityEngine;

/// <summary>
/// Sends the high score to the ranking server at strURL (the start sets it from --ranking URL).
/// </summary>
public class NetworkManager : MonoBehaviour {

	public string strURL;		// ランキングサーバーのURL

	// スコア送信：サーバーがエラーなく答えたら1、それ以外は0
	public int SendHiScore(int score, string name, int mode){
		WWWForm form = new WWWForm();
		form.AddField("score", score);
		form.AddField("name", name);
		form.AddField("mode", mode);

		WWW www = new WWW(strURL, form);
		while(!www.isDone){
		}

		if(www.error != null){
			Debug.Log("送信エラー：" + www.error);
			return 0;
		}
		Debug.Log("送信完了：" + www.text);
		return 1;
	}
}
