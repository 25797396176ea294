/*
 * Spawns copies of target1Prefab at random points inside this object's scaled footprint whenever a
 * countdown runs out, then reloads the countdown from the wait value that the object at /GameAdmin
 * holds for that prefab. Each frame Update reads the game mode from GameAdmin and compares it with
 * the previous frame's mode. Entering main reloads the timer through GameInit, and entering bad
 * sets interval to zero. ChangeStatus starts a timed phase that saves interval, sets it to 0.01
 * and puts the saved value back once waitStatus counts down to zero.
 */
using UnityEngine;

public class AddEnemy : MonoBehaviour {
	enum enSTATUS{
		none=0,
		more_fall=1,
	}

	/// <summary>
	/// 999999 seconds, so nothing spawns until GameInit reloads the timer when the mode switches to
	/// main.
	/// </summary>
	public float defaultTIme=1f*999999;
	enSTATUS flgStatus;
	public float interval;
	public GameObject target1Prefab;
	float timer ;
	GameAdmin.enGAMEMODE prevGM;
	GameAdmin.enGAMEMODE nowGM;
	void Start () {
		flgStatus = enSTATUS.none;
		timer =defaultTIme;
	}
	float waitStatus,subInterval;
	public void ChangeStatus(float setTime){
		subInterval = interval;
		interval = 0.01f;
		waitStatus = setTime;
		flgStatus = enSTATUS.more_fall;
		Debug.Log("ChangeStatus:"+target1Prefab.name );
	}
	public void GameInit(){
		timer = GetInterval ();
	}
	
	/// <summary>
	/// Returns 0 when /GameAdmin is missing or the prefab name is neither "objIgaguri" nor
	/// "momiji". The timer then goes negative on the next frame, and a spawn follows on every
	/// frame.
	/// </summary>
	float GetInterval(){
		float wait = 0f;
		GameObject obj = GameObject.Find ("/GameAdmin");

		if(obj){
			GameAdmin g=obj.GetComponent<GameAdmin>();
			if("objIgaguri"==target1Prefab.name){
				wait=g.fltFallIgaguriWait ;
			}else if("momiji"==target1Prefab.name){
				wait=g.fltFallMomijiWait ;
			}
		}
		return wait;
	}
	
	void Update () {
		Debug.Log("title_momiji:Timer:"+timer+"");

		GameObject obj = GameObject.Find ("/GameAdmin");
		
		if(obj){
			GameAdmin g=obj.GetComponent<GameAdmin>();
			nowGM =g.flgGameMode;
		}
		
		
		
		// A change is seen only once, on the frame when nowGM first differs from prevGM, which is
		// set at the end of this block.
		if (nowGM != prevGM && nowGM == GameAdmin.enGAMEMODE.main)
		{
			GameInit();
		}
		if (nowGM != prevGM && nowGM == GameAdmin.enGAMEMODE.bad )
		{
			Debug.Log("jikanngire ");
			this.interval=0f;
		}

		prevGM = nowGM;

		if(flgStatus==enSTATUS.more_fall){
			waitStatus-=Time.deltaTime;
			if(waitStatus<=0f){
				flgStatus=enSTATUS.none;
				this.interval=subInterval ;
			}
		}

		if (
			nowGM == GameAdmin.enGAMEMODE.main ||
			nowGM == GameAdmin.enGAMEMODE.bad ||
			nowGM == GameAdmin.enGAMEMODE.result) {
			timer -= Time.deltaTime;
		}
		timer -= Time.deltaTime;
		
		if(timer < 0 ) {
			
			// Half the scale serves as a half-extent around the position: position x 2 with scale
			// x 4 gives spawn x between 0 and 4.
			float objWidth=this.transform.localScale.x/2;
			float objHeight=this.transform.localScale.y/2;
			
			float min_x= this.transform.position.x-objWidth;
			float max_x= this.transform.position.x+objWidth;
			float min_y= this.transform.position.y-objHeight;
			float max_y= this.transform.position.y+objHeight;
			float pos_x=Random.Range(min_x, max_x);
			float pos_y=Random.Range(min_y, max_y);
			float pos_z=-0.14f;
			
			Vector3 v;
			v.x=pos_x;
			v.y=pos_y;
			v.z=pos_z;
			
			
			Instantiate (target1Prefab, v, Quaternion.identity);
			timer =GetInterval ();
			
		}
	}
	
	
}
