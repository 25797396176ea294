/*
 * A falling collectible that starts with random velocity and spin. Until it is caught or lands,
 * Update keeps its vertical speed between minFallSpeed and maxFallSpeed. A floor trigger stops it
 * and starts the fade. A basket trigger in main mode plays a sound, attaches an explosion, adds
 * score and, for golden items, 3 seconds of time. Side walls reverse its horizontal direction.
 * During the fade, alpha drops linearly and a caught item moves toward the basket until it is
 * destroyed.
 */
using UnityEngine;

public class fall_momiji : MonoBehaviour {
	public AudioClip seGet;
	
	enum enSTATUS{
		init=0,
		run=1,
		feedout=2,
	};
	
	public enum enTYPE{
		momiji=0,
		golden=1,
		igaguri=2,
	}
	

	public float fFadeTimeStart = 2.0f;
	public float minFallSpeed = -40f;
	public float maxFallSpeed = -120f;
	
	Vector3 vFallSpeed;
	Vector3 vAddSpeed;
	Vector3 vFallRotate ;
	SpriteRenderer spRenderer ;
	float fFeadTimeNow ;

	bool flgFall;
	public GameObject explosion;
    GameObject clone, target;
	
	bool flgRain;
	
	GameAdmin GM;
    enSTATUS flgStatus ; 
	public enTYPE flgType;
	SoundManager mngSound;


	private void GetComponents(){
		
		Transform _objMng=transform.Find("/GameAdmin/SoundManager");
		if(_objMng){
			mngSound=_objMng.GetComponent<SoundManager>();
		}
	}
	void Start () {
		GetComponents();
		GM = GameObject.Find ("/GameAdmin").GetComponent<GameAdmin> ();
		// With the defaults, x falls between -120 and 120 and y between -120 and -40.
		vFallSpeed=new Vector3 (Random.Range (-maxFallSpeed, maxFallSpeed),Random.Range (maxFallSpeed,  minFallSpeed), 0);
		vAddSpeed = new Vector3 (0, 0, 0);
		vFallRotate = new Vector3 (Random.Range (-4f, 4f), Random.Range (-4f, 4f), Random.Range (-4f, 4f));

		gameObject.rigidbody.velocity = vFallSpeed ;
		spRenderer = GetComponent<SpriteRenderer> ();
		flgFall = false;

		flgRain = GM.flgRain;
		// This runs after the starting velocity is set, so rain only widens the clamp in Update:
		// -120 becomes -240.
		if (flgRain) {
			maxFallSpeed *= 2;
		}
	}

    private float smooth = 1;
	void Update () {

		transform.Rotate (vFallRotate);
		// Kept between maxFallSpeed and minFallSpeed until a catch or the floor starts the fade.
		if (!flgFall && gameObject.rigidbody.velocity.y > minFallSpeed) {
			// The clamp reuses vFallSpeed.x, so a reversal caused by a side wall stays in effect.
			vFallSpeed.y = minFallSpeed ;
			gameObject.rigidbody.velocity =vFallSpeed ;
		}
		if (!flgFall && gameObject.rigidbody.velocity.y < maxFallSpeed) {
			vFallSpeed.y = maxFallSpeed ;
			gameObject.rigidbody.velocity =vFallSpeed ;
		}
		// fFeadTimeNow is 0 until FadeOut_Init sets it, so fading starts only after landing or a
		// catch.
		if (fFeadTimeNow > 0) {
			FadeOut_Run();
		}

	}

	void OnTriggerEnter(Collider other) {
		
		if (other.gameObject.tag == "Wall_Yuka" && !flgFall) {
			rigidbody.velocity =new Vector3(0,0,0);
			FadeOut_Init();
		}
		// Once flgFall is set, the floor and basket checks are skipped, so each item is scored
		// only once.
		if (other.gameObject.tag == "Player_Basket" && !flgFall && GM.flgGameMode==GameAdmin.enGAMEMODE.main ) {
			mngSound.PlayAudio_ready(seGet);
            target = other.gameObject;
            clone = (GameObject)Instantiate(explosion, transform.position, Quaternion.identity);
            clone.transform.parent = transform;

			GM.AddScore();
			if (flgType == enTYPE.golden ) {
				FadeOut_Init();
				// Only golden items add time.
				GM.AddTime(3f);
			}
			FadeOut_Init();
			
		}

		if (other.gameObject.tag == "Wall_Side" ) {
			vFallSpeed.x *= -1;
			gameObject.rigidbody.velocity = vFallSpeed ;
			
		}

	}

	void FadeOut_Init() {
		fFeadTimeNow =fFadeTimeStart;
		vFallSpeed =new Vector3 (0, 0, 0 );
		rigidbody.AddForce(vFallSpeed);
		// flgFall also turns off the speed clamp in Update.
		flgFall=true;

		//	for feadout
		collider.isTrigger=true;
	}
	void FadeOut_Run() {
		fFeadTimeNow-=Time.deltaTime;
		
		// Alpha is the fraction of fade time left: with a start of 2 and 1.5 left, alpha is 0.75.
		float fAlpha=fFeadTimeNow/fFadeTimeStart;

		var col=spRenderer.color ;
		col.a = fAlpha;
		spRenderer.color = col;
		
		if (fFeadTimeNow <= 0) {
			Destroy(this.gameObject);
		} else {
            if (target)
            {
                // smooth grows by 0.1 each frame, so the lerp fraction rises: after 10 frames
                // smooth is 2, about 0.033 of the gap per frame at 60 fps.
                smooth += 0.1f ;
                transform.position = Vector3.Lerp(transform.position, target.transform.position, Time.deltaTime * smooth);
                transform.LookAt(target.transform);
            }

        }
	}

}
