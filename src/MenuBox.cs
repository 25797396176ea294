using UnityEngine;

/// <summary>
/// Box placement: CreateInit puts the box off screen or at its base position; the motion, rotation
/// and input hooks do nothing yet.
/// </summary>
public class MenuBox : MonoBehaviour {
	
	//■移動アニメーション
	public bool flgMove ;	//画面外から移動
	public Vector3 PositionBefore;	//初期値
	public Vector3 PositionBase;	//基本ポジション
	public Vector3 PositionAfter;	//移動後ポジション
	
	public float MoveTime  ;	//移動時間
	
	private float StartMoveTime ;	//移動開始時間
	
	
	//■回動アニメーション
	public bool flgRotate;
	
	public Vector3 RotateBefore;	//回動前
	public Vector3 RotateBase;		//回動基本
	public Vector3 RotateAfter;		//回動後
	
	public float RotateSpeed ;		//回動速度
	public enum enACTION{		//ボックスの動き
		none , 
		motion,	//モーション中
		box_close ,	//ボックスの削除
	};
	
	//ステータス
	enum enSTATUS{
		init ,		//ベースのポジションに移動
		run , 		//再生中
		fadeOut , 	//破棄中
	};
	private enSTATUS flgStatus ;
	
	//入力別モーション（キーの入力情報）
	public enum enINPUT{
		submit ,
		cansel ,
		up ,
		down ,
		left ,
		right , //方向キー
	};
	
	//汎用モーション
	public struct stMOTION{
		Vector3 between ;
		float time ;
	};
	public stMOTION parMotion;//初期
	private Vector3 verBetween ;	//時間にしても変化量を調整

	
	//■　マルチカラム　表示
	[System.Serializable]
	public struct stCOLUMN{
		/// <summary>
		/// The following numbers are set per row in the Inspector.
		/// </summary>
		public int col_tag ;	//タグ番号
		public int col_prev;	//カラム親
		public int col_next;	//カラム子
		public int sub_var ;	//可変の値
		public int sub_range;	//値の増減単位N
		public int input_type ;	//入力タイプ
		public int motion_type ;	//モーションタイプ
	}
	
	
	public stCOLUMN parColumn ;
	public GameObject objActiveColumn ;	//カレントアクティブ一行
	
	public GameObject objCursor ;
	
	//管理スクリプト
	public MenuManager trsMenuManager ; 


	//カメラ表示
	private Transform menuCamera ;
	
	void Awake(){
		Debug.Log("Box-Init:" + name);
	}
	
	// Use this for initialization
	void Start () {
		menuCamera = transform.FindChild("MenuCamera");
		trsMenuManager = transform.parent.GetComponent<MenuManager>();
		
		CreateInit();
	}

	//生成時の初期化
	void CreateInit(){
		
		//Motion
		verBetween = PositionBefore - PositionBase ;
		// MoveTime of 0 divides by zero and makes verBetween infinite or NaN.
		verBetween /= MoveTime ;
		StartMoveTime = MoveTime ;
		if(flgMove){
			transform.position = PositionBefore ;
		}else{
			transform.position = PositionBase ;
		}
		
		//Rotate
		if(flgMove){
			transform.position = PositionBefore ;
		}else{
			transform.position = PositionBase ;
		}
		
		//debug
		Debug.Log("Box初期化:" + menuCamera.transform.localPosition.x  + "," +
					menuCamera.transform.localPosition.y  + ","  +
					menuCamera.transform.localPosition.z);

	}
	

	
	
	//入力時のボックスエフェクト
	public void BoxInput(enINPUT input){
		
	}
	
	//ボックス削除時のエフェクト：フェードアウト -> 登場と逆に登場
	public void BoxSwitch(bool flg){
		
	}
	
	public void MotionFadeOut(){
		
	}
	
	
}
