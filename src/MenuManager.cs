/*
 * Manages the menu boxes. It instantiates prefabs from objBox as children of this object and
 * treats the last child as the active box. AddBox and SwitchBox with true create a box. SwitchBox
 * with false moves the active box out under GUI, starts its fade-out and then takes the new last
 * child as active.
 */
using UnityEngine;


public class MenuManager : MonoBehaviour {

	enum enSTATUS{
		none ,		//初期化
		menu , 		//メニュー表示
	}
	private enSTATUS flgStatus ;
	
	
	public GameObject[] objBox ;	//事前に登録しておいたPrefab
	public int defaultPrefab = 0  ;
	
	//アクティブなボックス
	private GameObject objActiveBox ;
	
	//内部カウンター
	int intPrefabCount ;

	// Use this for initialization
	void Start () {
		// A negative defaultPrefab skips opening a box at start.
		if(defaultPrefab >= 0 ){
			SwitchBox(true , defaultPrefab);
		}
		GetActiveBox();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	//ボックスの追加
	public void AddBox(int intAddBoxID = -1){
		// intAddBoxID must be a valid index into objBox; the default of -1 is not. The box is
		// placed at the prefab's world position.
		Debug.Log("★★★");
	
		//ボックス生成生成
		objActiveBox = (GameObject)Instantiate(
			objBox[intAddBoxID],
			objBox[intAddBoxID].transform.position,
			Quaternion.identity);
		
		
		//格納
		objActiveBox.transform.parent = transform;
	}
	
	//ボックスのスイッチ
	public void SwitchBox(bool flg , int intAddBoxID = -1 ){
		// The default -1 (close the active box) names no prefab.
		if(intAddBoxID >= 0 && objBox[intAddBoxID]){
			Debug.Log("intAddBoxID:正常" + intAddBoxID);
			MenuBox script = objBox[intAddBoxID].transform.GetComponent<MenuBox>();
			if(script){
				script.BoxSwitch(true);
			}
		}else{
			Debug.Log("intAddBoxID:エラー" + intAddBoxID);
		}
		
		
		//ボックス生成？
		if(flg){
			
			//生成
			objActiveBox = (GameObject)Instantiate(
				objBox[intAddBoxID],
				objBox[intAddBoxID].transform.localPosition,
				Quaternion.identity);
			
			
			//格納
			objActiveBox.transform.parent = transform;
			// The running counter makes clone names unique, for example "Box(Clone)0" and then
			// "Box(Clone)1".
			objActiveBox.name += intPrefabCount;
			intPrefabCount ++;
			flgStatus = enSTATUS.menu ;
		}
		else{
			Debug.Log(objActiveBox);
			if(!objActiveBox){
				GetActiveBox();
			}
			if(!objActiveBox){
				return;
			}
			
			//GUI直下へ移動してフェードアウト
			objActiveBox.transform.parent = GameObject.Find("GUI").transform;
			// Reparenting first removes the box from this object's children, so the GetActiveBox
			// call that follows picks the box beneath it.
			objActiveBox.GetComponent<MenuBox>().MotionFadeOut();
			
			//リスト再検索
			GetActiveBox();
		}
	}
	
	 //アクティブ再検索
	void GetActiveBox(){
		// New boxes are appended as the last child, so the last child is the newest. With no
		// children, index is -1, and the active box is cleared and the status reset.
		int index = transform.childCount -1 ;
		if(index >= 0){
			objActiveBox = transform.GetChild(index).gameObject;
		}else{
			objActiveBox = null;
			flgStatus = enSTATUS.none ;
		}
	}
}
