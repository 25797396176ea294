/*
 * Draws a debug column of seven OnGUI buttons that drive MenuManager.SwitchBox directly or add a
 * dog through GameAdmin. isOpened blocks the remaining buttons in a pass after one has opened a
 * box, and is cleared by any button that reports no press.
 */
using UnityEngine;

public class MenuDebug : MonoBehaviour {

	private bool isOpened;
	private bool flgBox ;
	private GameObject objActiveBox ;
	
	

	private GameAdmin mngAdmin  ;
	private NetworkManager mngNetwork ;
	private MenuManager mngMenu ;
	
	
	//初期化
	void GetObjects(){
		//Get GameAdmin
		Transform Admin = transform.Find("/GameAdmin");
		if(Admin){
			mngAdmin = Admin.GetComponent<GameAdmin>();
		}
		
		//Get Network
		Admin = transform.Find("/GameAdmin/NetworkManager");
		if(Admin){
			mngNetwork = Admin.GetComponent<NetworkManager>();
		}
		
		//Get Menu
		Admin = transform.Find("/GUI/MenuManager");
		if(Admin){
			mngMenu = Admin.GetComponent<MenuManager>();
		}
	}
	
	// Use this for initialization
	void Start () {
		GetObjects();
	}
	
	void OnGUI () {
		float w	= Screen.width;
		float h = Screen.height;

		// Looks the manager up by name on every OnGUI call instead of using mngMenu.
		MenuManager script = GameObject.Find("MenuManager").GetComponent<MenuManager>();
		
		//各コマンドボタン
		for(int i = 0;i <= 6; i++){
			int x , y , dw , dh ;
			string text = "test" ;
			bool push = false ;
			
			x = 0 ;
			// Buttons are stacked 40 px apart; for example, button 4 spans y 160 to 200.
			y = i *40 ;
			dw = 120 ;
			dh = 40 ;
			
			//文字列
			switch (i){
			case 0 : 
				 // A push value of true, as for buttons 0 to 2, makes SwitchBox instantiate prefab
				 // i. A value of false makes it fade out the active box instead.
				 push = true ;
				text = "ADD_1" ;
				break ;
			case 1 : 
				 push = true ;
				text = "ADD_2" ;
				break ;
			case 2 : 
				 push = true ;
				text = "ADD_3" ;
				break ;
			case 3 : 
				 push = false ;
				text = "DEL" ;
				break ;
			case 4 : 
				 push = false ;
				text = "MENU" ;
				break ;
			case 5 : 
				 push = false ;
				text = "犬の登場" ;
				break ;
			case 6 : 
				 push = false ;
				text = "scene偏光" ;
				break ;
			}
			
			if(GUI.Button(new Rect(x,y ,dw ,dh ),text) && !isOpened){
				Debug.Log("Push_Menu");

				// The MENU button acts only when a cavTitle box with a MenuBox exists, and then
				// calls SwitchBox with push false. The return ends this OnGUI pass, so the buttons
				// below it aren't drawn this time.
				if(i == 4){
					Debug.Log("Push_Menu");
					
					//スケールアップアニメーション（登場アニメーションを使用）
					Transform trmBox = transform.Find("/GUI/MenuManager/cavTitle");
					if(trmBox ){
						MenuBox script_Box = trmBox.GetComponent<MenuBox>();
						if(script_Box){
							script.SwitchBox(push , 1 );
						}
					}else{
						Debug.Log("Box無いよ");
					}
					
					return ;
				}
				
					
				else if(i == 5){
					
					// Uses mngAdmin, which is resolved once in Start.
					mngAdmin.AddWanko();
					
				}
				else if(i == 6){

				}
				else{
					Debug.Log("pushed : " + push);
					script.SwitchBox(push , i );
					isOpened = true;
				}
			}else{
				Debug.Log("unpushed");
				isOpened = false;
			}
		}
	}
}
