/*
 * Draws an IMGUI panel that appears only while the shared FadeCamera isn't fading. Its button
 * flips FadeSwitch.IsFadeIn, and its slider sets FadeSwitch.FadeTime between 0 and 5 seconds.
 */
using UnityEngine;

public class FadeGUI : MonoBehaviour {

	public Texture maskTexture;
	// Use this for initialization
	void Start () {
		
		SingletonMonoBehaviour<FadeCamera>.Instance.UpdateMaskTexture(maskTexture);
	}
	
	void OnGUI () {
		
		if(!SingletonMonoBehaviour<FadeCamera>.Instance.fading) {
			if(GUILayout.Button("switch")) {
				FadeSwitch.IsFadeIn = !FadeSwitch.IsFadeIn;
			}
		
			FadeSwitch.FadeTime = GUILayout.HorizontalSlider(FadeSwitch.FadeTime, 0, 5, GUILayout.Width(300.0f));
			GUILayout.Label("fade time:" + FadeSwitch.FadeTime);
		}
	}
	
	void FadeFinished() {
		Debug.Log("finished");
	}
}
