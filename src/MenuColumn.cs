/*
 * Holds a menu row's submit action, column settings and select icons. It plays its clip through
 * the AudioSource on the same object when SubmitAction is called; Start must run first so that
 * source is fetched.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

[System.Serializable]
public class MenuColumn : MonoBehaviour {
	
	public MenuBox.enACTION submit ;
	public MenuBox.stCOLUMN parameter;
	
	public Texture icon_select ;
	public Texture icon_unselect ;
	
	public AudioClip audioClip;			//Attach する AudioClip
	private AudioSource AudioSE;			//AudioSource 格納用変数
	

	
	void OnClick () {
		Debug.Log("OnClickButton");
	}
	
	
	void Start(){
		AudioSE = gameObject.GetComponent<AudioSource>();
		if(AudioSE  && audioClip ){
			AudioSE.clip = audioClip;                 //AudioClipを AudioSourceにセット
		}
	}
	
	
	//決定ボタン
	public void SubmitAction(){
		//再生
		AudioSE.Play();
		
	}
	
	
	
}
