/*
 * Arrow keys move a selection among child rows that carry MenuItems, and left/right and submit are
 * passed on to the selected row. The panel pops in by starting at 1.1 times its scale and
 * shrinking back each frame; Term reuses the same shrink to close it before deactivating. The
 * selected row shows its arrows, and the sptMomiji cursor is placed beside it. MenuCost prices
 * each level for MenuItems, and DrawTotalMomiji prints GameAdmin's Momiji total.
 */
using UnityEngine;

/// <summary>
/// Drives the menu from the keyboard. Up/down follow the rows' prev/next tags, left/right change
/// the selected row's value, and return, enter or z submits it.
/// </summary>
public class MenuMain : MonoBehaviour {
#region Public
    public AudioClip seSelect;
    public AudioClip seSubmit;
    public AudioClip seLeft;
    public AudioClip seRight;
    public float    cursor_x_offset;    // Cursorのずれを調整する為を補正

#endregion

#region Private
    private enum enSTATIS{
        init,
        run,
        term,
    }
    
    enSTATIS    flgStatus;
    Vector3   vecPosition;

    /// <summary>
    /// Tags of the rows reached by up and down from the current one, copied from its MenuItems by
    /// GetSelects.
    /// </summary>
    int      select_prev ;    // 前の項目
    int      select_next ;    // 次の項目
    int      select_now ;  // 今の選択項目

    private Transform   gmSelected;   // 選択項目のオブジェクト

    int    intNextMomiji;        // 移動に必要なMomiji＝今の必要数
   
#endregion

    

#region  見た目調整
    Vector3   vecDefaultSize;   // サイズを戻す用
    /// <summary>
    /// Current scale factor; Update lowers it by fltScaleDown each frame until it reaches
    /// fltScaleMin.
    /// </summary>
    float   fltScalePower ; // 1以上
    float   fltScaleMin   ; // 目標 2014/9.17
    float   fltScaleDown   ; // 減衰率  
#endregion

#region StartUpdate
	// Use this for initialization
	void Start () {
        // ひろげる
        vecDefaultSize = transform.localScale;
        fltScalePower = 1.1f;
        fltScaleMin = 1.0f;
        fltScaleDown = 0.01f;
        // z keeps its default, so only width and height are scaled.
        transform.localScale= new Vector3( vecDefaultSize.x * (fltScalePower), vecDefaultSize.y * (fltScalePower) , vecDefaultSize.z);

        // Selects the row whose menu_tag is 1; if none matches, nothing is selected.
        SearchSelect(1);
        DrawTotalMomiji();   // 所持Momiji数表示
        // 矢印ON/OFF
        for( int loop=1 ; loop<transform.childCount ; loop++){
            // Starts at index 1, so child 0 is left as it is.
            MenuArrowsSwitch( transform.GetChild(loop), false );
        }
    }

    // Update is called once per frame
	void Update () {
        // 見栄え調整　ズーム演算
        if( fltScalePower > fltScaleMin ){
            // Starting from 1.1 at 0.01 per frame, this takes about ten frames.
            fltScalePower -= fltScaleDown;
            transform.localScale= new Vector3( vecDefaultSize.x * (fltScalePower), vecDefaultSize.y * (fltScalePower) , vecDefaultSize.z);
        }
        // 下押した
		if(Input.GetKeyDown("down")) {
            // select_now takes the new tag even when SearchSelect finds no row for it; gmSelected
            // and the links then stay as they were.
            select_now = select_next;
            SearchSelect( select_now );

            audio.PlayOneShot( seSelect);
        }

        // 上おしたとき
		if(Input.GetKeyDown("up")) {
            select_now = select_prev;
            SearchSelect( select_now );

            audio.PlayOneShot( seSelect);
        }

        if( Input.GetKeyDown("left")){
            // 左さした
            gmSelected.GetComponent<MenuItems>().ChangeMenuValue( -1);
            // Arrows are redrawn after the change so the right arrow hides once the value reaches
            // 9.
            MenuArrowsSwitch( gmSelected, true );
            audio.PlayOneShot( seLeft);
           }

        if( Input.GetKeyDown("right")){
            // 右さした
            gmSelected.GetComponent<MenuItems>().ChangeMenuValue( 1);
            MenuArrowsSwitch( gmSelected, true );
            audio.PlayOneShot( seRight);
        }

        // 決定したとき
        if( Input.GetKeyDown("return") || Input.GetKeyDown("enter") || Input.GetKeyDown("z")){
            
            // Whichever row is selected runs its own SubmitMenu action.
            gmSelected.GetComponent<MenuItems>().SubmitMenu();
            audio.PlayOneShot( seSubmit);
        }
	}
#endregion
#region Method

  // Momiji必要数取得
    public int MenuCost( int level ){
        // Tiered price: level×10 below 3, level×15 for 3 to 5, and level×25 from 6. E.g. 2 gives
        // 20, 3 gives 45 and 6 gives 150.
        int momijicost ;
        if( level < 3){
            momijicost = level * 10;
        }
        else if( level < 6){
            momijicost = level * 15;
        }
        else{
            momijicost = level * 25;
        }

        return momijicost;
    }
    
  // Menu消したる
    public void Term(){
        Debug.Log("メニュー消す");
        // Restarts the zoom from 1.2, shrinking at 0.1 per frame toward 0; after 0.2 seconds
        // destroy deactivates the menu.
        fltScalePower = 1.2f;
        fltScaleMin = 0.0f;
        fltScaleDown = 0.1f;
        // Invoke finds the method by name, so this string must match destroy.
        Invoke("destroy", 0.2f );
    }

    void destroy(){
    // 消す
        gameObject.SetActiveRecursively(false);
    }

   // 項目に移動する
    void SearchSelect( int tag ){
        int loop_max = transform.childCount;
        
        // Linear scan of direct children; the first row with a matching menu_tag wins.
        for( int loop=0 ; loop<loop_max ; loop++){
            Transform tfChild = transform.GetChild(loop);
            if( tfChild.GetComponent<MenuItems>() ){
                if( tfChild.GetComponent<MenuItems>().menu_tag == tag ){
                    // Hides the previous row's arrows before showing the new one's.
                    // MenuArrowsSwitch returns at once while gmSelected is still null.
                    MenuArrowsSwitch( gmSelected, false );
                    MenuArrowsSwitch( tfChild, true );
                    gmSelected = tfChild;
                    GetSelects(tfChild);
                    SetCursorPos( tfChild );
                    break;
                }
            }
        }
        
    }

  // 所持Momiji数描画
    public void DrawTotalMomiji(){
        // Title画面では実行禁止
        if( "AKI_TITLE" == Application.loadedLevelName ){
            return;
        }

        // Reads the total from GameAdmin and writes it into the txtTotalMomiji TextMesh.
        int intTotal = GameObject.Find("GameAdmin").GetComponent<GameAdmin>().intMomijiTotal;
        GameObject gmTotalMomiji = GameObject.Find("txtTotalMomiji");
        gmTotalMomiji.GetComponent<TextMesh>().text = intTotal.ToString();
    }

  // 矢印オンオフ？
    void MenuArrowsSwitch( Transform tfArr, bool flg){
        if( ! tfArr ){
            return;
        }

        // QADADMINの項目チェック
        int intAdminValue ;
        {
            MenuItems mngItems = tfArr.GetComponent<MenuItems>();
            if( ! mngItems ){
                return;
            }
            intAdminValue = mngItems.intAdminValue;
        }
        // 値に依存しない、flgのみで切り替える 
        // かつ、Lvが9なら右矢印は出さない
        bool flgAllow = flg;
        Transform tfLeft  = tfArr.FindChild("qudArrowLeft");
        if( ! tfLeft ){
            // Without a left arrow the method returns before touching the right one.
            return;
        }
        tfLeft.GetComponent<MeshRenderer>().enabled = flgAllow;

        flgAllow = flg;
        // When showing, the right arrow stays hidden at value 9; hiding ignores the value.
        if( flg && intAdminValue == 9 ){
            flgAllow = !flg;
        }
        Transform tfRight = tfArr.FindChild("qudArrowRight");
        if( ! tfRight ){
            return;
        }
        tfRight.GetComponent<MeshRenderer>().enabled = flgAllow;
        Debug.Log("値変更");

    }
  
  // 決定ボタンで実行 ※Admin参照で戻り値変えるのが丸いかな　
    void SubmitMenu(){
        // Keys off select_now: 1 loads AKI, 3 quits, and anything else only logs.
        switch( select_now ){
        // スタート併設ボタン
        case 1:
            Application.LoadLevel( "AKI");
            break;
        // オプションボタン
        case 2:
            Debug.Log("未実装");
            break;
        case 3:
            Application.Quit();
            break;
        default:
            Debug.Log("未実装");
            break;
        }
    }

    void GetSelects( Transform sel ){
        select_now  = sel.GetComponent<MenuItems>().menu_tag ;
        select_next = sel.GetComponent<MenuItems>().menu_next ;    // 次の項目
        select_prev = sel.GetComponent<MenuItems>().menu_prev ;    // 前の項目
    }
  // カーソルをサーチ項目に移動させる
    void SetCursorPos( Transform sel ){
        GameObject gmCursor = GameObject.Find("sptMomiji");
        Vector3 vecCursorPos = sel.position;
        // The cursor sits cursor_x_offset to the left of the row and 0.01 lower in z.
        vecCursorPos.x -= cursor_x_offset;
        vecCursorPos.z -= 0.01f;
        gmCursor.transform.position = vecCursorPos;
    }


#endregion

}
