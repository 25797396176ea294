/*
 * Plays box sounds for UI events on a selectable, through the BoxAdmin on objBox. Selecting it
 * plays the selected sound, and so does a left or right key during a move; submit plays the submit
 * sound. When stage is set, those key presses also step its slider value by one.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MenuSound : MonoBehaviour,ISubmitHandler,ICancelHandler,IMoveHandler,ISelectHandler {

	public GameObject stage ;
	public GameObject objBox ;
	
	private bool isPushkey ;
	
	private BoxAdmin boxadmin ;
	private bool _UpdateSelected ;
	
	private void PlayBoxAudio(BoxAdmin.enCOLUMN type){
		// BoxAdmin is fetched on every call; no sound plays if objBox has no BoxAdmin.
		boxadmin = objBox.GetComponent<BoxAdmin>();
		if(boxadmin  ){
			boxadmin.SE_Play(type);
		}
	}
	

	//ポインタに乗ったとき??
	public void OnPointerEnter(PointerEventData eventData){
		Debug.Log("OnPointerEnter : " + eventData);
	}
	

	public void OnMove(AxisEventData eventData){
		Debug.Log("OnMove : " + eventData);
	
		if(stage == null){
			return ;
		}
		
		//数値の調整
		if(Input.GetKeyDown("left")){
			// Reads the raw arrow-key state inside the move event, so moves coming from other
			// input leave the slider unchanged.
			stage.GetComponent<Slider>().value --;
			PlayBoxAudio(BoxAdmin.enCOLUMN.seSelected);
		}
		if(Input.GetKeyDown("right")){
			stage.GetComponent<Slider>().value ++;
			PlayBoxAudio(BoxAdmin.enCOLUMN.seSelected);
		}
		
		if(Input.GetAxis("Horizontal") == 0){
			isPushkey = false ;
		}
		else{
			isPushkey = true ;
		}
		Debug.Log("OnMove : " + eventData);
	}
	
	//ポインタかキーで登録されたとき
	public void OnSelect(BaseEventData eventData){
		Debug.Log("OnSelect : " + eventData);
		
		PlayBoxAudio(BoxAdmin.enCOLUMN.seSelected);
		// Clears _UpdateSelected each time this object is selected.
		_UpdateSelected  = false ;
		
	}
	
	//決定
	public void OnSubmit(BaseEventData eventData){
		PlayBoxAudio(BoxAdmin.enCOLUMN.seSubmit );
		Debug.Log("OnSubmit : " + eventData);
	}
	
	//キャンセル
	public void OnCancel(BaseEventData eventData){
		Debug.Log("OnCancel : " + eventData);
	}
	
	

}
