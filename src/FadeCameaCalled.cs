/*
 * On start, gives the shared FadeCamera any textures that are set, then runs a fade-in lasting
 * fadeoutTime seconds. When the fade completes it removes this component, which clears its texture
 * references and unloads unused assets.
 */
using UnityEngine;

// update fade images
public class FadeCameaCalled : MonoBehaviour {
	public Texture2D texture;
	public Texture2D maskTexture;
	
	[Range(1, 5)]
	public float fadeoutTime = 1.0f;
	
	// Use this for initialization
	void Start () {
		// Fade setting
		FadeCamera fade = SingletonMonoBehaviour<FadeCamera>.Instance;
		if(texture != null) {
			fade.UpdateTexture(texture);
		}
		if(maskTexture != null) {
			fade.UpdateMaskTexture(maskTexture);
		}
		// time decayment
		SingletonMonoBehaviour<FadeCamera>.Instance.FadeIn(fadeoutTime, ()=> {
			// Destroys only this component, not its GameObject.
			Destroy(this);
		});
	}
	
	void OnDestroy() {
		texture = null;
		maskTexture = null;
		
		Resources.UnloadUnusedAssets();
	}
}
