/*
 * A falling hazard that waits one second with gravity off and a trigger collider, at a random size
 * between 0.6 and 1.0 of its own. It then drops with a small upward push. Touching Player plays a
 * sound, starts the fade-out and damages the player unless the player's damage time is positive.
 * Touching Wall_Yuka only starts the fade-out.
 */
using UnityEngine;

public class fallIgaguri : MonoBehaviour {
	enum enSTATUS{
		init=0,
		run=1,
		feedout=2,
	};
	public AudioClip seHit;

	plMove sptPlayer;
	void Start () {
		flgStatus=enSTATUS.init;
		timStatus=1.0f;

		SetIgaFall(false);
		ResizeScale ();
	}
	
	void ResizeScale(){
		Vector3 vSize=this.transform.localScale ;
		// The integer overload excludes the maximum, so the factor is 0.6 to 1.0 in steps of 0.1.
		vSize*=(Random.Range (6, 11)/10.0f);//0.6~1.0
		this.transform.localScale=vSize;
	
	}

	float timStatus;
	enSTATUS flgStatus;
	void Update () {
		// The timer runs only during init and feedout. Reaching zero ends init by starting the
		// fall, and ends feedout by destroying the object.
		if(flgStatus!=enSTATUS.run){
			timStatus-=Time.deltaTime ;
			if(timStatus<=0f){
				switch(flgStatus){
					case enSTATUS.init:
						SetIgaFall(true);

						flgStatus=enSTATUS.run ;
						this.rigidbody.AddForce(Vector2.up*120f);
						break;
					case enSTATUS.feedout:
						Destroy(this.gameObject);
						break;
            
					default:
						break;
				}
			}
        }
	}
	void FeadOut(){
		flgStatus = enSTATUS.feedout;

		//for feadout
		timStatus=2f;
		// The trigger collider stops further collisions, and the object is destroyed after 2
		// seconds.
		this.gameObject.GetComponent<BoxCollider>().isTrigger=true;
		this.rigidbody.AddForce(Vector2.up * 120);
	}

	void SetIgaFall(bool bol){
		this.rigidbody.useGravity = bol;
		this.gameObject.GetComponent<BoxCollider>().isTrigger = !bol;
	}


	void OnCollisionEnter(Collision other) {
		if(other.gameObject.tag == "Player"){
			audio.PlayOneShot(seHit);
			FeadOut();
			plMove player=other.gameObject.GetComponent<plMove>();
			if(player && 0f < player.GetDamageTime()){
				return ;
			}
            player.Damaged ();
		}else if(other.gameObject.tag == "Wall_Yuka"){
			FeadOut();
		}
	}

}
