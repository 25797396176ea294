/*
 * Destroys its own GameObject at start when the running player isn't the platform chosen in
 * flgPlatform. In the Windows editor the object stays whatever is chosen.
 */
using UnityEngine;

public class CheckPlatform : MonoBehaviour {

	public enPLATFORM flgPlatform ;
	
	public enum enPLATFORM{
		windows ,
		web ,
	}
	
	// Use this for initialization
	void Start () {
		Debug.Log("プラットフォーム:" + Application.platform);
		
		SwitchButton() ;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	//ボタンのスイッチ
	void SwitchButton(){
		
		bool flg = false ;
		// Example: with flgPlatform set to web while running as WindowsPlayer, flg becomes true
		// and the object is removed.
		switch(flgPlatform){
		case enPLATFORM.windows:
			if(Application.platform != RuntimePlatform.WindowsPlayer){
				flg = true;
			}
			break;
		case enPLATFORM.web:
			if(Application.platform != RuntimePlatform.WindowsWebPlayer){
				flg = true;
			}
			break;
		}
		
		//エディタでは表示する
		if(Application.platform == RuntimePlatform.WindowsEditor){
			// This editor check runs after the switch, so it overrides either case.
			flg = false;
		}
		
		if(flg){
			Destroy(gameObject);
		}
	}
}
