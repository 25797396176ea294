/*
 * Each menu row holds its own tags and bounds. When the menu submits or steps a row, this code
 * finds GameAdmin by path and acts on it. SubmitMenu branches on submit_menu to start play, load a
 * scene, quit, or change debug counters. ChangeMenuValue picks one GameAdmin level field by
 * menu_tag and passes it by reference to ChangeMenuRun. ChangeMenuRun moves that field within
 * sub_min..sub_max and charges or refunds Momiji through MenuMain.MenuCost. The result is copied
 * to intAdminValue and shown on the txtSub child.
 */
using UnityEngine;

public class MenuItems : MonoBehaviour {
// #TAG : Admin_変数名 と対象数値を連携させる
    public enum enADMIN_VALUES{
        none  = 0,
        lv    = 1,
        speed = 2,
        jump  = 3,
        scale = 4,
        wait  = 5,
    }
    
    public enADMIN_VALUES subVariable ;

// #TAG : メニュー書いてる物理配置
    public int    menu_tag ;    // 自分
    /// <summary>
    /// menu_prev and menu_next hold other rows' menu_tag values; MenuMain follows them when up or
    /// down is pressed.
    /// </summary>
    public int    menu_prev;    // 前の項目
    public int    menu_next;    // 次の項目

    // 実行項目
    public enum enSUBMIT_MENU{
        none = 0,
        starting = 1,
        schg_main,
        schg_title,
        debug_add_momiji,
        debug_reset_momiji,
        debug_delete_data,
        title_option,
        title_quit,
        debug_scene_main,
        debug_scene_menu,
        debug_scene_ready,
        debug_scene_end,
        debug_scene_bad,
        debug_scene_result,

    }
    public enSUBMIT_MENU submit_menu;

    public  int   sub_min ;      // 下限
    public  int   sub_max ;      // 上限

    /// <summary>
    /// Last value read back from GameAdmin; MenuMain checks it to hide the right arrow at 9.
    /// </summary>
    public int    intAdminValue ;   // Adminに格納してる対象数値

    // 決定
    public void SubmitMenu(){
        GameAdmin mngAdmin;
        // サーチした方が丸いかなぁ
        GameObject goGameAdmin = GameObject.Find("/GameAdmin");
        if( goGameAdmin ){
            mngAdmin = goGameAdmin.GetComponent<GameAdmin>();

            switch( submit_menu){
            case     enSUBMIT_MENU.starting  : // スタート！
                // Assumes the row's parent holds MenuMain. Its Term shrinks and hides the menu
                // before the mode switches to ready.
                GameObject goBoxControl = gameObject.transform.parent.gameObject;
                goBoxControl.transform.GetComponent<MenuMain>().Term();
                mngAdmin.SetGameMode( GameAdmin.enGAMEMODE.ready );
                break;
            case     enSUBMIT_MENU.schg_main  : // Main画面へ ロード
                Application.LoadLevel("AKI");
                break;
            case     enSUBMIT_MENU.schg_title  : //Top画面へ　ロード
                Application.LoadLevel("AKI_TITLE");
                break;

            case     enSUBMIT_MENU.debug_add_momiji  :
                // Adds 1000 Momiji and sets the Start row's upper bound to 8, then redraws the
                // total.
                GameObject.Find("GameAdmin").GetComponent<GameAdmin>().intMomijiTotal += 1000;
                GameObject.Find("GameAdmin").GetComponent<GameAdmin>().intMenuMaxLv = 8;
                gameObject.transform.parent.gameObject.transform.GetComponent<MenuMain>().DrawTotalMomiji();
                break;
            case     enSUBMIT_MENU.debug_reset_momiji  :
                GameObject.Find("GameAdmin").GetComponent<GameAdmin>().intMomijiTotal = 0;
                gameObject.transform.parent.gameObject.transform.GetComponent<MenuMain>().DrawTotalMomiji();
                break;

            case     enSUBMIT_MENU.debug_delete_data  :
                // Removes every saved PlayerPrefs key, not only the menu values.
                PlayerPrefs.DeleteAll();
                break;

            case    enSUBMIT_MENU.title_option:
                break;

            case    enSUBMIT_MENU.title_quit:
                Application.Quit();
                break;
            // Debug機能　シーン飛ばしたい
            case    enSUBMIT_MENU.debug_scene_main:
                mngAdmin.SetGameMode( GameAdmin.enGAMEMODE.main );
                break;
            case    enSUBMIT_MENU.debug_scene_menu:
                mngAdmin.SetGameMode( GameAdmin.enGAMEMODE.menu );
                break;
            case    enSUBMIT_MENU.debug_scene_ready:
                mngAdmin.SetGameMode( GameAdmin.enGAMEMODE.ready );
                break;
            case    enSUBMIT_MENU.debug_scene_end:
                mngAdmin.SetGameMode( GameAdmin.enGAMEMODE.end );
                break;
            case    enSUBMIT_MENU.debug_scene_bad:
                mngAdmin.SetGameMode( GameAdmin.enGAMEMODE.bad );
                break;
            case    enSUBMIT_MENU.debug_scene_result:
                mngAdmin.SetGameMode( GameAdmin.enGAMEMODE.result );
                break;

            }
        }
    }
    
    public void ChangeMenuValue( int plus ){
        GameAdmin mngAdmin;
        // サーチした方が丸いかなぁ
        GameObject goGameAdmin = GameObject.Find("/GameAdmin");
        if( goGameAdmin ){
            mngAdmin = goGameAdmin.GetComponent<GameAdmin>();

            // Only tags 1, 3, 4 and 5 are tied to a GameAdmin field. Any other tag leaves
            // intAdminValue unchanged and just redraws it.
            switch( menu_tag ){
            case 1: // Momiji Start
                // Passing the field by ref lets ChangeMenuRun write the new level straight into
                // GameAdmin.
                intAdminValue = ChangeMenuRun( ref mngAdmin.intMenuLv, plus );
                break;
            case 3: // Momiji Speed
                intAdminValue = ChangeMenuRun( ref mngAdmin.intMenuSpeed, plus );
                break;
            case 4: // Momiji Jump
                intAdminValue = ChangeMenuRun( ref mngAdmin.intMenuJump, plus );
                break;
            case 5: // Momiji Scale
                intAdminValue = ChangeMenuRun( ref mngAdmin.intMenuScale, plus );
                break;
            }

            // 変動値書き込み
            Transform txtSub = transform.FindChild("txtSub");
            if( txtSub ){
                txtSub.GetComponent<TextMesh>().text = intAdminValue.ToString();
            }
            else{
                Debug.Log("無いよ"+name);
            }

        }
    }

   // 値を変更するの巻we
    int ChangeMenuRun( ref int intAdminValue ,int plus){
        // Inside this method intAdminValue means the ref parameter, i.e. the GameAdmin field, not
        // the class field of the same name.
        MenuMain mngMenu = GameObject.Find("qadMenu_Window").GetComponent<MenuMain>(); // サーチした方が丸いかなぁ
        GameAdmin mngAdmin = GameObject.Find("GameAdmin").GetComponent<GameAdmin>();

        int i_Cost;     // 現在の必要コスト
        int i_NewCost;  // 次の必要コスト
        int i_Total = mngAdmin.intMomijiTotal;

       // プラスなら、プラスの値
       // マイナスなら、返金分計算
        if( plus > 0 ){
            // Raising costs the price of the current level; lowering refunds the price of the
            // level below. E.g. Speed 3 to 4 costs MenuCost(3) = 45, and 4 back to 3 refunds
            // MenuCost(3) = 45.
            i_Cost = mngMenu.MenuCost( intAdminValue );
        }
        else{
            i_Cost = mngMenu.MenuCost( (intAdminValue-1) );
        }

        // スタート位置の調整w
        // 1-8内
        if( name == "qadStart" ){
            // The qadStart row steps between 1 and intMenuMaxLv with no Momiji charged and no cost
            // label update.
            Debug.Log(intAdminValue+":"+mngAdmin.intMenuMaxLv);
            if( plus > 0 ){
                if( intAdminValue < mngAdmin.intMenuMaxLv){
                    intAdminValue = intAdminValue + plus;
                }
            }
            else{
                if( intAdminValue > 1){
                    intAdminValue = intAdminValue + plus;
                }
            }
            return intAdminValue;
        }

        // それ以外は普通ですよくん
        bool flgLimit = false;

        // The value is stepped first, then clamped or reverted below. Because it is a ref, every
        // write reaches GameAdmin at once.
        intAdminValue = intAdminValue + plus;
        i_NewCost = mngMenu.MenuCost( intAdminValue );

        // Out of range: the value is clamped to the bound and the method returns before any
        // charge. E.g. with sub_max 9, a step up from 9 stays at 9 and the total is unchanged.
        if( intAdminValue < sub_min ){
            intAdminValue = sub_min;
            flgLimit = true;
            return intAdminValue;
        }

        if( intAdminValue > sub_max ){
            intAdminValue = sub_max;
            flgLimit = true;
            return intAdminValue;
        }

        // Too few Momiji: the step is undone and the method returns. Only raises are checked,
        // since lowering adds to the total.
        if( plus > 0 && i_Cost > i_Total){
            intAdminValue = intAdminValue - plus;
            return intAdminValue;
        }
        // 変動値書き込み
        if( !flgLimit ){
            Transform txtSub = transform.FindChild("txtNext");
            if( txtSub ){
                // Shows the price of the next raise from the new level.
                txtSub.GetComponent<TextMesh>().text = "要 " + i_NewCost.ToString() +" 枚";
            }

            // A plus of -1 makes the product negative, so the cost is added back as a refund.
            GameObject.Find("GameAdmin").GetComponent<GameAdmin>().intMomijiTotal -= ( i_Cost * plus );
            mngMenu.DrawTotalMomiji();
        }
        return  intAdminValue ;
    }
    
	// Use this for initialization
	void Start () {
        // A step of 0 changes nothing but redraws txtSub. For rows other than Start it also fills
        // txtNext while subtracting 0 Momiji.
        ChangeMenuValue(0);
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
