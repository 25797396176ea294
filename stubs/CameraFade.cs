// Stand-in for the third-party screen-fade script that SubmitAction uses (not its code): after the
// delay it fades its colour's alpha over the duration (to clear when fading in, to opaque when
// fading out), then runs the action. It draws nothing; the alpha is its state.
using System;
using UnityEngine;

public class CameraFade : MonoBehaviour {

	public Color fadeColor;
	private float timStart;
	private float timDuration;
	private bool flgFadeIn;
	private Action actFinished;
	private bool flgRunning;

	public static void StartAlphaFade(Color color, bool isFadeIn, float duration, float delay, Action onFadeFinish){
		CameraFade fade = (CameraFade)FindObjectOfType(typeof(CameraFade));
		if(!fade){
			fade = new GameObject("CameraFade").AddComponent<CameraFade>();
		}
		fade.fadeColor = color;
		fade.fadeColor.a = isFadeIn ? 1f : 0f;
		fade.flgFadeIn = isFadeIn;
		fade.timStart = Time.time + delay;
		fade.timDuration = duration;
		fade.actFinished = onFadeFinish;
		fade.flgRunning = true;
	}

	void Update(){
		if(!flgRunning || Time.time < timStart){
			return;
		}
		float rate = Mathf.Clamp01((Time.time - timStart) / timDuration);
		fadeColor.a = flgFadeIn ? 1f - rate : rate;
		if(rate >= 1f){
			flgRunning = false;
			if(actFinished != null){
				actFinished();
			}
		}
	}
}
