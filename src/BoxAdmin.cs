/*
 * Runs an options box: on start it makes every Button and Slider below it interactable and raises
 * the Init animator bool. On fade-out it raises Fadeout, deactivates its EventSystem child and
 * locks the controls again. OptionSave reads the SE and BGM sliders, writes them into GameAdmin,
 * saves, and asks SoundManager to reapply volume. The sliders must be assigned and /GameAdmin must
 * exist for values to change. SE_Play plays one of two assigned clips on the box's own
 * AudioSource.
 */
using UnityEngine;
using UnityEngine.UI;


public class BoxAdmin : MonoBehaviour {
    public GameObject objSE_value;
    public GameObject objBGM_value;
    
    public AudioClip seSelected;
    public AudioClip seSubmit;
    public AudioClip seChange;
    public AudioClip seCansel;


#region private
    /// <summary>
    /// Indexes into strAnimes: init 0 picks "Init" and fadeout 1 picks "Fadeout". none has no
    /// entry, so it leaves every bool off.
    /// </summary>
    enum enANIME{
        none = -1,
        init = 0 ,
        fadeout ,
    }

    private Animator anime;
    /// <summary>
    /// Animator bool parameter names in enANIME order; AnimeSwitchAll clears each one before
    /// raising one.
    /// </summary>
    private string[] strAnimes = {"Init","Fadeout" };

    int intSliderBGM;
    int intSliderSE;

    GameAdmin mngAdmin;
    NetworkManager mngNetwork;
    MenuManager mngMenu;

    public enum enCOLUMN {
        seSelected = 0 ,
        seSubmit ,
    }
#endregion
#region Start/Update/Awake
    
     void Awake(){
        anime = GetComponent<Animator>();
    }

	// Use this for initialization
	void Start () {
        // Fetched again here as well as in Awake, so anime is set before AnimeChange_init runs
        // below.
        anime = GetComponent<Animator>();

        // Unlocks every Button and Slider in the box's subtree before the Init animation starts.
        SwitchInteractable( true , this.transform );
        AnimeChange_init();
        Debug.Log("BOxStart");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
#endregion
 
#region public

    /// <summary>
    /// Looks up the managers by absolute scene path; each field stays unset when its object is
    /// missing.
    /// </summary>
    void GetObjects(){
   // GameAdmin
        Transform ta_admin = transform.Find("/GameAdmin");
        if( ta_admin ){
            mngAdmin = ta_admin.GetComponent<GameAdmin>();
        }
   // NetworkManager
        ta_admin = transform.Find("/GameAdmin/NetworkManager");
        if( ta_admin ){
            mngNetwork = ta_admin.GetComponent<NetworkManager>();
        }
   // MenuManager
        ta_admin = transform.Find("/GUI/MenuManager");
        if( ta_admin ){
            mngMenu = ta_admin.GetComponent<MenuManager>();
        }
    }

    /// <summary>
    /// Clears every animation bool, since AnimeSwitchAll has no case for none.
    /// </summary>
    public void AnimeChange_none(){
        AnimeSwitchAll( enANIME.none);
    }

    public void AnimeChange_init(){
        AnimeSwitchAll( enANIME.init);
        SwitchInteractable( true , this.transform );
    }

    /// <summary>
    /// The order matters: raise Fadeout, deactivate the EventSystem child so it takes no more
    /// input, then lock all controls.
    /// </summary>
    public void AnimeChange_fadeout(){
        AnimeSwitchAll( enANIME.fadeout );
        EnableEventSystem();
        SwitchInteractable( false , this.transform );
    }

    // アニメの切り替え
    void AnimeSwitchAll( enANIME flgAnime ){
        // Every bool is cleared first, so at most one of Init or Fadeout is true afterwards.
        // Without an Animator only a log line is written.
        foreach(string anime_name in strAnimes){
            if( anime ){
                anime.SetBool( anime_name, false);
            }
            else{
                Debug.Log("アニメ内yと");
            }
        }
        if( anime ){
            switch( flgAnime ){
            case enANIME.init:
                anime.SetBool( strAnimes[0], true);
                break;
            case enANIME.fadeout:
                anime.SetBool( strAnimes[1], true);
                break;
            }
        }
    }


    void EnableEventSystem(){
        // FindChild searches this transform's children by name; the EventSystem object and
        // everything below it are deactivated.
        Transform tfEvent = transform.FindChild("EventSystem");
        if( tfEvent ){
            Debug.Log("Box配下のEventSystemを非表示にする - EnableEventSystem");
            tfEvent.gameObject.SetActiveRecursively(false);
            Debug.Log("Box配下のEventSystemを非表示にする2 - EnableEventSystem");
        }
    }

    /// <summary>
    /// Walks the subtree depth-first: each child is descended into before its own Button and Slider
    /// get interactable = flg, so nested controls are covered too.
    /// </summary>
    void SwitchInteractable(bool flg ,Transform ts_obj ){
        int     count = ts_obj.childCount;
        for( int loop=0 ; loop< count ; loop++ ){
            Transform tfChild = ts_obj.GetChild(loop);
            if( ts_obj.childCount > 0 ){ // 子要素走査
                SwitchInteractable( flg, tfChild);
            }
            Button t_compo_btn = tfChild.GetComponent<Button>();
            if( t_compo_btn ){ // Button
                t_compo_btn.interactable = flg;
            }
            Slider t_compo_sl = tfChild.GetComponent<Slider>();
            if( t_compo_sl ){ // Slider
                t_compo_sl.interactable = flg;
            }
        }
    }

// 子要素走査 with debug
    void BaseChildlen(Transform ts ){
        // Sets every AudioSource in the subtree to volume 0.1 and logs each child's name, whether
        // or not it has a source.
        int     count = ts.childCount;
        for( int loop=0 ; loop< count ; loop++ ){
            Transform tfChild = ts.GetChild(loop);
            if( ts.childCount > 0 ){ // 子要素走査
                this.BaseChildlen( tfChild );
            }
            AudioSource t_componet = tfChild.GetComponent<AudioSource>();
            if( t_componet ){ // AudioComponent発見
                Debug.Log("■ Audio:"  + tfChild.name );
                t_componet.volume = 0.1f;
            }
            else{
                Debug.Log("Not Audio:" + tfChild.name );
            }
        }    
    }

    // スライダー値が変更されたら呼出し
    public void SliderChange(){
    }


    // SWイベントで音量設定を反映させライマス
    public void OptionSave(){
        Transform tfAdmin = transform.Find("/GameAdmin");
        GameAdmin goAdmin = tfAdmin ? tfAdmin.GetComponent<GameAdmin>() : null;
        Debug.Log("intSliderSE: "+ intSliderSE +" / intSliderBGM:" +intSliderBGM );

        // GameAdminに値を反映させたいよ。
        if( objSE_value && objBGM_value && goAdmin  ){
            // SE:スライダー現在値をint変換
            int i_se =(int)objSE_value.GetComponent<Slider>().value;
            // BGM:スライダー現在値をint変換
            int i_bgm = (int)objBGM_value.GetComponent<Slider>().value;
            // スライダー値の下限補正
            if( i_se == 0){
                // A slider at 0 is stored as -1 rather than 0. Other values are truncated, e.g.
                // 7.8 becomes 7; SoundManager later divides intAudioBGM by 10, giving a volume of
                // 0.7.
                i_se = -1;
            }
            if( i_bgm == 0){
                i_bgm = -1;
            }

            // 反映！ 
            goAdmin.intAudioSE = i_se;
            goAdmin.intAudioBGM = i_bgm;      

            // 変更項目をAdminに保管
            goAdmin.DataSave();
        }

        // Sound音量へレスポンシブに変更反映したいなら
        Transform tfSM = gameObject.transform.Find("/GameAdmin/SoundManager");
        if( tfSM ){
            // Runs even when the sliders or GameAdmin were missing, so the current GameAdmin
            // values are reapplied to the menu sound.
            tfSM.GetComponent<SoundManager>().SoundUpdate();
        }
        else{
            Debug.Log("SoundManager無いよ");
        }
    }

    // 自壊エベント
    public void Box_Destroy(){
        Debug.Log("Box_Destroy");
        // Destroys the whole box GameObject, children included.
        Destroy( gameObject );
    }
    
    public void SE_Play( enCOLUMN se){
        // Uses the AudioSource on this same object; nothing plays without one.
        AudioSource t_sound = this.gameObject.GetComponent<AudioSource>();
        
        if( t_sound ){ // サウンドさえあれば、安泰よ
            switch( se ){
            case     enCOLUMN.seSelected :
                t_sound.clip = seSelected;
                break;
            case     enCOLUMN.seSubmit :
                t_sound.clip = seSubmit;
                break;
                    
            }
            // Play restarts the source with the new clip, cutting off any SE still sounding.
            t_sound.Play();
        }

    }

#endregion

}
