/*
 * Controls the player through a physics body. Each frame it reads the GameAdmin mode and reloads
 * tuning values on entering main. Outside the menu, ready, result, end and bad modes, it turns
 * Horizontal input into capped force and the X key into a jump impulse. A small status machine of
 * walk, happy (airborne) and damage decides which input counts, and AnimationChange mirrors it
 * onto Animator bools. Landing on a Wall_Yuka collider ends the jump, and Damaged freezes the body
 * and locks input until the damage timer drops to 0.5.
 */
using UnityEngine;
using UnityEngine.UI;

public class plMove : MonoBehaviour {

    /// <summary>
    /// Floor height the player is snapped to just before each jump in main mode.
    /// </summary>
    private const float cnsYUKA_YPOS = -2.9931002f;

    /// <summary>
    /// AnimationChange uses these member names verbatim as Animator bool parameter names.
    /// </summary>
    enum enOYAJI_ANIME
    {
        Grounded,
        Happied,
        Damaged,
        Flied,
        Walk,
        Wait,
        Win
    }
    enum enSTATUS {
        walk,
        happy,
        damage
    }
    float h;
    public float maxWalkSpeed = 4f;
    Animator animator;
    bool flgJump;
    float timDamage;
    GameAdmin.enGAMEMODE prevGM;
    GameAdmin.enGAMEMODE nowGM;
    public GameObject dbgText;

    public enum enOBAKE {none, speed, reverse}; //おばけタイプ

    enSTATUS flgStatus;
    private float fltJumpPower = 4f;//ジャンプ力
    private float fltScale = 4f; //体のサイズ
    public enOBAKE flgObake = enOBAKE.none; //おばけタイプ
    public AudioClip seJump;
    public GameObject objBasket; //カゴ



	void Start () {
        animator = transform.FindChild("player").GetComponent<Animator>();
	}
    //ゲームプレイ初期化
    public void GameInit()
    {
        flgStatus = enSTATUS.walk;
        flgObake = enOBAKE.none; //おばけタイプ

        //マスターデータ読み込み
        GameObject ga = GameObject.Find("/GameAdmin");
        if (ga) { 
            GameAdmin gac = ga.GetComponent<GameAdmin>(); 

            //ハイパラ読み込み
            maxWalkSpeed = gac.fltPlMoveSpeedMax;
            fltJumpPower = gac.fltPlJumpPower;
            fltScale = gac.fltPlScale;

            //カゴとのあたり判定の広さを変更
            ChangeBasketScale();

            Debug.Log("パラメータ初期化");
        }

    }
    //カゴとの判定サイズ変更
    void ChangeBasketScale()
    {
        // Collider radius is set to fltScale as loaded from GameAdmin.
        SphereCollider col = objBasket.GetComponent<SphereCollider>();
        col.radius = fltScale;
    }

	// Update is called once per frame
	void Update () {
        PlayerMove();
        debugDrawSpeed();

	}

    void debugDrawSpeed()
    {
        Text t = dbgText.GetComponent<Text>();
        t.text = "spd:" + GetComponent<Rigidbody>().velocity.x.ToString("f2");
    }
    void PlayerMove()
    {
        //see ga
        GameObject ga = GameObject.Find("/GameAdmin");
        GameAdmin gac = null;

        if (ga)
        {
            gac = ga.GetComponent<GameAdmin>();
            // If GameAdmin is missing, nowGM keeps its last value, so GameInit is not repeated.
            nowGM = gac.flgGameMode;
        }

        //ゲームプレイ初期化
        if(prevGM != nowGM && nowGM == GameAdmin.enGAMEMODE.main)
        {
            // Runs only on the frame the mode changes into main, so parameters reload once per
            // round.
            GameInit();
        }
        prevGM = nowGM;

        if (ga)
        {
            gac = ga.GetComponent<GameAdmin>();
            //挙動を制御
            if (gac.flgGameMode.ToString() == "menu")
            {
                // In these modes the player ignores input, and the damage countdown below also
                // pauses.
                return;
            }
            if (gac.flgGameMode.ToString() == "ready")
            {
                return;
            }
            if (gac.flgGameMode.ToString() == "result")
            {
                return;
            }
            if (gac.flgGameMode.ToString() == "end")
            {
                return;
            }
            if (gac.flgGameMode.ToString() == "bad")
            {
                return;
            }
        }



        // Damaged sets 1.3, so input stays locked for about 0.8 seconds until the timer reaches
        // 0.5 and ShiftWait restores walk. The timer then keeps counting down to zero.
        if (timDamage > 0) { timDamage -= Time.deltaTime; }
        if (flgStatus == enSTATUS.damage)
        {
            if (timDamage <= 0.5)
            {
                ShiftWait();
            }
        }
        else
        {
            h = Input.GetAxis("Horizontal");
            // The reverse ghost pushes against the pressed direction.
            float dir = (flgObake == enOBAKE.reverse) ? -h : h;

            // Force is only added while below the speed cap in the direction it pushes; h is -1
            // to 1.
            if ((dir > 0 && GetComponent<Rigidbody>().velocity.x < maxWalkSpeed) || (dir <0 && GetComponent<Rigidbody>().velocity.x >-maxWalkSpeed))
            {
                // 加える力の大きさ
                float force = 30f;
                // The speed ghost quarters the force to 7.5. The reverse ghost flips it to -30, so
                // with h = 1 the push is leftward, which matches dir = -1 in the cap check above.
                if(flgObake == enOBAKE.speed)
                {
                    force = force/4f;
                }
                if(flgObake == enOBAKE.reverse)
                {
                    force = force * -1;
                }
                // 力を加える
                GetComponent<Rigidbody>().AddForce(Vector2.right * h * force);

                //向き制御
                Vector3 vx = objBasket.transform.localPosition;
                // Moving left faces rotation 0 with the basket at local z 0.1, and moving right
                // turns 180 degrees with z -0.1. Between -0.1 and 0.1 both stay as they were, and
                // this runs only on frames where force is applied.
                if (GetComponent<Rigidbody>().velocity.x < -0.1)
                {
                    transform.rotation = Quaternion.Euler(0, 0, 0);
                    vx.z = 0.1f;
                }
                else if (GetComponent<Rigidbody>().velocity.x > 0.1)
                {
                    transform.rotation = Quaternion.Euler(0, 180, 0);
                    vx.z = -0.1f;
                }
                objBasket.transform.localPosition = vx;
            }

            //移動アニメーション ジャンプ時は省略
            if(flgStatus == enSTATUS.walk)
            {
                // Below 0.1 units per second the Grounded animation plays instead of Walk.
                if(Mathf.Abs(GetComponent<Rigidbody>().velocity.x) < 0.1f)
                {
                    ShiftWait();
                }
                else
                {
                    ShiftWalk();
                }
            }
        }


        //ジャンプ
        if (flgStatus == enSTATUS.walk && Input.GetKeyDown(KeyCode.X) && !flgJump)
        {
            // jump_on moves the status to happy and sets flgJump, which blocks further jumps until
            // jump_off on landing.
            jump_on();

            //触れないサイズに固定
            if(gac != null && gac.flgGameMode == GameAdmin.enGAMEMODE.main)
            {
                Vector3 vx = transform.localPosition;
                // Resets the height to the floor constant before the impulse is added.
                vx.y = cnsYUKA_YPOS;
                transform.localPosition = vx;
            }

            // 力を加える
            GetComponent<Rigidbody>().AddForce(transform.up * fltJumpPower, ForceMode.Impulse);
        }

    }

    public float GetDamageTime()
    {
        return timDamage;
    }

    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "Wall_Yuka")
        {
            jump_off();
        }
    }

    public void Damaged()
    {
        AnimationChange(enOYAJI_ANIME.Damaged);
        timDamage = 1.3f;
        flgStatus = enSTATUS.damage;
        // Zeroing velocity stops the body at once; the damage branch then ignores input until the
        // timer falls.
        GetComponent<Rigidbody>().velocity = Vector3.zero;
    }
    public void ShiftWait()
    {
        AnimationChange(enOYAJI_ANIME.Grounded);
        flgStatus = enSTATUS.walk;
    }
    public void ShiftWalk()
    {
        AnimationChange(enOYAJI_ANIME.Walk);
    }
    public void ShiftWin()
    {
        AnimationChange(enOYAJI_ANIME.Win);
    }
    void jump_on()
    {
        AnimationChange(enOYAJI_ANIME.Flied);
        flgStatus = enSTATUS.happy;

        flgJump = true; //ジャンプ中にはいる
        audio.PlayOneShot(seJump);   //効果音再生
        Debug.Log("jump_on");
    }
    void jump_off()
    {
        flgJump = false; //ジャンプ中でなくなる

        //ダメージ食らった直後だった場合は何もしない
        //WalkMode     nop
        //DamedMode damaged

        if (flgStatus == enSTATUS.damage) { return; }
        AnimationChange(enOYAJI_ANIME.Grounded);
        flgStatus = enSTATUS.walk;
        Debug.Log("jump_off");
    }
    void AnimationChange(enOYAJI_ANIME anime)
    {
        // Clears every state's bool first, so afterwards exactly one enum parameter on the
        // Animator is true.
        foreach (enOYAJI_ANIME state in System.Enum.GetValues(typeof(enOYAJI_ANIME)))
        {
            animator.SetBool(state.ToString(), false);
        }

        animator.SetBool(anime.ToString(), true);
    }
}
