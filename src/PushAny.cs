/*
 * Handles the title box that waits for any key. Once 0.4 s have passed since the start, the first
 * Submit press fades this box out and asks the parent MenuManager to add box 1.
 */
using UnityEngine;

public class PushAny : MonoBehaviour {
	
	private enSTATUS flgStatus ;
	private GameObject objParent ;
	private MenuManager mngMenu ;
	private BoxAdmin boxThis ;
	
	private float timWaiting ;
	
	private enum enSTATUS{
		none, //未入力
		pushed,	//入力済み
		
	}
	
	
	// Use this for initialization
	void Start () {
		flgStatus = enSTATUS.none ;
		objParent = transform.parent.gameObject;
		if(objParent){
			mngMenu = objParent.GetComponent<MenuManager>();
		}

		boxThis = GetComponent<BoxAdmin>();
		boxThis.AnimeChange_init();
		
	}
	
	// Update is called once per frame
	void Update () {
		timWaiting += Time.deltaTime;
		// Clamping keeps the timer at 0.4 s, after which Submit is checked every frame.
		if(timWaiting > 0.4f){
			timWaiting = 0.4f;
		}
	
		if(timWaiting >= 0.4f ){
			PushSubmit();
		}
		
	}
	
	
	void PushSubmit(){
		
		if(Input.GetButtonDown("Submit")){
			// Setting pushed lets only the first press add a box; later presses do nothing.
			if(flgStatus == enSTATUS.none ){
				boxThis.AnimeChange_fadeout();
				mngMenu.AddBox(1);
				flgStatus = enSTATUS.pushed ;
			}
		}
	}
	
	
}
