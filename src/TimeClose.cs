using UnityEngine;

public class TimeClose : MonoBehaviour {

    float timWaiting;
	// Use this for initialization
	void Start () {
        // Rises 0.01 per frame, then destroys itself after 0.8 seconds.
        timWaiting = 0.8f;
	}
	
	// Update is called once per frame
	void Update () {
        transform.Translate(0, 0.01f, 0);

        timWaiting -= Time.deltaTime;
        if (timWaiting <= 0)
        {
            OnAnimationFinish();
        }
    }
    void OnAnimationFinish() 
    {
        //オブジェクトを削除
        Destroy(this.gameObject); 
    }
}
