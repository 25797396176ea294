using UnityEngine;

/// <summary>
/// Empty hook; DrawUpdate does nothing.
/// </summary>
public class TotalMomiji : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void DrawUpdate(){
		
	}
}
