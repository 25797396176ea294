/*
 * Binds the UI slider on this object's parent to one GameAdmin value chosen by flgVariant. Start
 * reads that value and positions the slider. On each user change, SliderChange works out the cost
 * of every level step moved and charges it, or refunds it when the slider goes down. It rejects
 * moves the momiji total can't cover, and stage moves above the max level. An accepted move writes
 * the new level and total back to GameAdmin, redraws the cost label, plays the box sound and
 * refreshes the momiji display. sliderBefore holds the last accepted level and is the basis of
 * every difference.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuSlider : MonoBehaviour {

	//変数パターン
	public enVARIANT flgVariant ;
	
	
	//いろいろ
	private GameAdmin 	mngAdmin ; 
	private GameObject 	objSlider ;
	private int intVariant ;
	
	public GameObject objBox ;
	/// <summary>
	/// isInit stays false until the first Update, so change events raised while Start sets the
	/// initial value are ignored.
	/// </summary>
	private bool   isInit ;
	
	/// <summary>
	/// This stays -1 until SetSliderValue records the first accepted level.
	/// </summary>
	private int sliderBefore = -1 ;
	
	
	//enums
	public enum enVARIANT{
		none ,
		speed ,		//速度係数
		jump ,		//ジャンプ係数
		scale ,		//スケール係数
		lv ,			//スキルLv
		total_momiji,	//持ってる紅葉数
		audio_bgm,		//BGM音量
		audio_se,		//SE効果音
	}
	
	void Start () {
	
		Init() ;
		
		// A now value of -1 with isChange false only reads the value. For none the result is -1.
		intVariant = ChangeVariant_parameter(flgVariant,-1,false);
		SetSliderValue(intVariant);
	}
	
	//初期化
	void Init(){
		//Get GameAdmin
		Transform Admin = transform.Find("/GameAdmin");
		if(Admin){
			mngAdmin = Admin.GetComponent<GameAdmin>();
		}
		
		objSlider = transform.parent.gameObject;
		
	}
	
	
	void Update () {
		
		//初期化後1FにUpdateの処理を実行する
		isInit = true ;
		
		
	}
	
	
	//-----------------------//
	//　SLIDERバーチェンジ　//
	//-----------------------//
	public void SliderChange(){
		if(!isInit){
			return ;
		}
		
		// Init runs again on every change, refreshing mngAdmin and objSlider.
		Init();
		
		if(!mngAdmin){
			Debug.Log("mngAdminが見つかりませんでした。SliderChange");
			return;
		}
		
		//変更分カウント
		int slider_now = (int)objSlider.GetComponent<Slider>().value ;
		// The result is positive when the slider moves down; for example, 5 to 3 gives 2.
		int variant_plus = sliderBefore - slider_now ;
		
		Debug.Log("slider_now" + slider_now);
		Debug.Log("plus" + variant_plus);
		
		//増加分コスト
		bool isCost = true ;
		
		if(mngAdmin){
			Debug.Log("mngAdminがあり");
		}
		int total = mngAdmin.intMomijiTotal;
		// Cost of every step between the two levels; MenuCost(2) is charged when moving from 2 to 3.
		int cost = 0 ;
		for(int lv = Mathf.Min(sliderBefore, slider_now); lv < Mathf.Max(sliderBefore, slider_now); lv++){
			cost += mngAdmin.MenuCost(lv) ;
		}
		
		// Equal levels return before anything is written. A move down negates the summed cost:
		// going from 5 to 2 charges MenuCost(2)+MenuCost(3)+MenuCost(4), and that total is then
		// refunded.
		if(variant_plus  == 0){
			return ;
		}
		else if(variant_plus  > 0 ){
		
			//減少のとき
			isCost = false ;
			
			//コスト
			cost *= -1 ;
		}
		

		//■■ステージ●●//
		if(tag == "column_stage" ){
			
			//コストなし
			cost = 0 ;
			
			//最大Level取得
			if(isCost){
				// Only a move up is checked against intMenuMaxLv. Above it, the slider snaps back
				// to sliderBefore and nothing is saved.
				int maxlv = mngAdmin.intMenuMaxLv ;
			
				int lv = (int)objSlider.GetComponent<Slider>().value ;
				Debug.Log("lv:" +lv + "/" + maxlv);
				if(lv > maxlv){
					objSlider.GetComponent<Slider>().value = sliderBefore;
					return;
				}
			}
		}
		//■■音量●●//
		else if(tag == "column_volme" ){
			
			//コストなし
			cost = 0 ;
		}
		
		else if(isCost && total < cost){
			//値を和戻す。
			objSlider.GetComponent<Slider>().value = sliderBefore;
			return ;
		}
		
		
		
		
		// Reached only by accepted moves. Stage and volume columns cost nothing, and the other
		// columns passed the total check.
		sliderBefore = slider_now;
		intVariant = ChangeVariant_parameter(flgVariant,slider_now,true);
		
		Debug.Log("トータル紅葉：" + total + "/ " + cost);
		// The new total is total - cost. For example, total 100 and cost 30 store 70; on a refund
		// the cost is -30, so 130 is stored.
		ChangeVariant_parameter(enVARIANT.total_momiji,(total - cost) ,true);
		
		//コストを再描画
		SetCostValue(intVariant);
		
		//BOX上でバーを変更した場合のみ発動-------
		objBox = transform.parent.parent.gameObject ;
		
		// objBox is overwritten with the slider's grandparent on every change, so a value set in
		// the inspector has no effect here.
		if(objBox){
			Debug.Log("boxBoxあるよ" + objBox.name);
			BoxAdmin Box = objBox.GetComponent<BoxAdmin>();
			if(Box){
				Debug.Log("boxあるよ");
				Box.SE_Play(BoxAdmin.enCOLUMN.seSelected);
			}
		}
		//再描画
		mngAdmin.UpdateDrawMomiji();
	}
	
	//コスト表示
	void DrawCost(int cost){
		int total = mngAdmin.intMomijiTotal;
		string txt = "-" + cost.ToString() ;
		// A negative value from MenuCost is shown as "MAX" instead of a number.
		if(cost < 0){
			txt = "MAX" ;
		}
		
		Text txtObj ;
		Transform txtTrs = transform.FindChild("Back/txtCost");
		if(txtTrs ){
			txtObj = txtTrs.GetComponent<Text>();
		}
		else{
			return;
		}
		
		txtObj.text = txt ;
		// The label turns red when the next step costs more than the current total.
		if(cost > total ){
			txtObj.color = Color.red;
		}
		else{
			txtObj.color = Color.white;
		}
	}
	
	//Slider Valueのセット
	void SetSliderValue(int value){
		if(objSlider.GetComponent<Slider>()){
			objSlider.GetComponent<Slider>().value = value ;
		}
		SetCostValue(value);
		
		// Recording sliderBefore after setting the value makes the initial position the baseline
		// for the first difference.
		sliderBefore = value;
	}
	
	//Cost値のセット:固定長のコスト
	void SetCostValue(int columnLv){
		int cost = mngAdmin.MenuCost(columnLv);
		DrawCost(cost);
	}
	
	//値の変更（バーで値を変化）
	int ChangeVariant_parameter(enVARIANT flg , int now = -1, bool isChange = false){
		int ret = -1 ;
		switch(flg){
		case enVARIANT.speed :
			// ref passes the GameAdmin field itself, so SetVariant_parameter can write to it
			// directly.
			ret = SetVariant_parameter( ref mngAdmin.intMenuSpeed ,now , isChange);
			break ;
		case enVARIANT.jump :
			ret = SetVariant_parameter( ref mngAdmin.intMenuJump  ,now , isChange);
			break ;
		case enVARIANT.scale :
			ret = SetVariant_parameter( ref mngAdmin.intMenuScale ,now , isChange);
			break ;
		case enVARIANT.lv :
			ret = SetVariant_parameter( ref mngAdmin.intMenuLv ,now , isChange);
			break ;
		case enVARIANT.total_momiji:
			ret = SetVariant_parameter( ref mngAdmin.intMomijiTotal,now , isChange);
			break ;
		case enVARIANT.audio_bgm :
			ret = SetVariant_parameter( ref mngAdmin.intAudioBGM,now , isChange);
			break;
		case enVARIANT.audio_se :
			ret = SetVariant_parameter( ref mngAdmin.intAudioSE,now , isChange);
			break;
		}
		return ret ;
	}
	
	//値の変更（値の変更処理）new:Slider(変更値)/change:値を変更後に返却するかどうか
	int SetVariant_parameter(ref int inValue,int setValue , bool isChange){
		if(isChange){
			// When isChange is false, the field is left as it is and only its current value is
			// returned.
			inValue = setValue ;
		}
		return inValue ;
	}
	
	//値の変更（別の変数から値を持ってくる）
	void GetVariant_value(enVARIANT flg){
	}
	
	
}
