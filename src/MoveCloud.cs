/*
 * Moves the object left in world space by a fixed 0.002 units every frame, so its speed depends on
 * frame rate. Once its local x drops below -1, it snaps back to defaultPosition.
 */
using UnityEngine;

public class MoveCloud : MonoBehaviour {
	
	private const float cnsDEFAULT_X = 0.157f;
	private const float cnsDEFAULT_Y = 0.210f;
	private const float cnsDEFAULT_Z = 1f;
	
	private const float cnsDEFAULT_speed = 0.002f;
	
	public Vector3 defaultPosition;
	public Sprite[] texture;
	private float  ScaleLv;
	private Vector3 scale;
	float x_speed;
	void Start () {
		x_speed = cnsDEFAULT_speed;
	}
	
	// Update is called once per frame
	void Update () {
		TranslateCloud();
	}
	
	void TranslateCloud() {
		
		transform.Translate(-x_speed, 0, 0, Space.World);
		if( transform.localPosition.x < -1f) {
			transform.localPosition = defaultPosition;
		}
	}
}
