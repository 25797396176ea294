using UnityEngine;

/// <summary>
/// Empty cursor placeholder.
/// </summary>
public class MenuCursor : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
