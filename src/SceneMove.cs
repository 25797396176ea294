/*
 * When the object's collider is clicked and released over it, logs a click message and the name of
 * the current scene.
 */
using UnityEngine;

public class SceneMove : MonoBehaviour {
	
	//シーン移動したいときに呼び出す
	public string strScene = string.Empty;
//============================================================
	
	void Start () {
	
	}
	
	
	void Update () {
	}
	
//============================================================
	
	// ボタンをクリックしたとき
	void OnMouseUpAsButton()
	{
		Debug.Log("クリックしたよ");
		Debug.Log("Now scene is " + Application.loadedLevelName);
	}
}
