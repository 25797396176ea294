/*
 * Enabling this component starts a FadeIn and disabling it starts a FadeOut, each lasting time
 * seconds. Both call Finished, which sends FadeFinished to the object tagged GameController. The
 * static properties work on the copy attached to the singleton FadeCamera, so setting IsFadeIn
 * triggers a fade.
 */
using UnityEngine;

[RequireComponent(typeof(FadeCamera))]
public class FadeSwitch : MonoBehaviour {

	[Range(0, 5)]
	public float time = 1.0f;
	
	void OnEnable() {
		this.GetComponent<FadeCamera>().FadeIn(time, Finished);
	} 
	
	void OnDisable() {
		this.GetComponent<FadeCamera>().FadeOut(time, Finished);
	}
	
	void Finished() {
		GameObject go = GameObject.FindGameObjectWithTag("GameController");
		if(go != null) {
			go.SendMessage("FadeFinished", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	
	// Global
	private static FadeSwitch Instance {
		get {
			FadeSwitch fs = SingletonMonoBehaviour<FadeCamera>.Instance.GetComponent<FadeSwitch>();
			
			if(fs == null) {
				// Unity calls OnEnable during AddComponent when the object is active, so creating
				// the component here already starts a FadeIn.
				fs = SingletonMonoBehaviour<FadeCamera>.Instance.gameObject.AddComponent<FadeSwitch>();
			}
			
			return fs;
		}
	}
	
	public static float FadeTime {
		set {
			Instance.time = value;
		}
		
		get {
			return Instance.time;
		}
	}
	
	public static bool IsFadeIn {
		set {
			Instance.enabled = value;
		}
		
		get {
			return Instance.enabled;
		}
	}
}
