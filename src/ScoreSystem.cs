using UnityEngine;

/// <summary>
/// Score starts at 0 and only goes down; nothing stops it from going negative.
/// </summary>
public class ScoreSystem : MonoBehaviour {
	
	private int score;
	
	//GUIStyleStateクラスをインスタンス化するため
	private GUIStyle m_style;
	private GUIStyleState m_styleState;
	
	float num = 1.0f;
	
	// Use this for initialization
	void Start () {
		score = 0;
		
		//GUIStyleクラスのインスタンス生成
		m_style = new GUIStyle ();
		// The green 30-size style is built here but OnGUI draws nothing.
		m_style.fontSize = 30;			//フォントサイズ設定
		m_styleState = new GUIStyleState ();
		m_styleState.textColor = Color.green;	//テキスト色を緑に
		m_style.normal = m_styleState;		//StyleStateの色設定をstyleに反映
	}

	// Update is called once per frame
	void Update () {
	
	}
	
	public void SubtractScore( int subScore )
	{
		score -= subScore;
	}
	
	//描画を行うメソッド
	public void OnGUI () 
	{
		
	}
}
