/*
 * Sets the volume of this object's AudioSource at Start from GameAdmin's intAudioSE or
 * intAudioBGM, depending on audioType. It changes nothing when no AudioSource is attached.
 */
using UnityEngine;

// SEに使用する場合は消失に注意！ObjectManagerに渡したほうが良いかも。

public class SoundChanger : MonoBehaviour {

	public enum enAUDIO{
		SE,										// SEの場合
		BGM,									// BGMの場合
	}
	public enAUDIO audioType;

	private GameAdmin mngAdmin;

	private AudioSource audiosource;

	private void GetObjects(){

		// マネージャー取得
		Transform obj = transform.Find("/GameAdmin");
		if(obj){
			mngAdmin = obj.GetComponent<GameAdmin>();
		}
	}

	// Use this for initialization
	void Start () {

		GetObjects();

		// Sliderの値が返却できなかったため、プレイヤーが所持するintAudioSE/BGMから現在音量を取得し、音量に反映させる。
		audiosource = transform.GetComponent<AudioSource>();
		if(audiosource){
			switch(audioType){
				case enAUDIO.SE:
					// Dividing by 10f turns the stored level into a float volume: a level of 7
					// gives 0.7.
					audiosource.volume = mngAdmin.intAudioSE / 10f;
					break;
				case enAUDIO.BGM:
					audiosource.volume = mngAdmin.intAudioBGM / 10f;
					break;
				default:
					Debug.Log("★AudioSourceが存在しません。" + name);
					break;
				}
		}

	}

	// Update is called once per frame
	void Update () {
	
	}
}
