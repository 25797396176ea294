using UnityEngine;

/// <summary>
/// An empty component; attaching it adds no behaviour.
/// </summary>
public class AddWanko : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
