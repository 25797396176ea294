using UnityEngine;

public class AudioPlay : MonoBehaviour {
    public AudioClip audioClip;

    private AudioSource AudioSE;

	// Use this for initialization
	void Start () {

    }
	
	// Update is called once per frame
	void Update () {
	    
	}

    public void se_left(){

    }
}
