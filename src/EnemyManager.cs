//==============================================================
// * プロジェクト名 :Solo Shooting 
// * プログラム名 :EnemyManager.cs
// * プログラム概要 :落ちてくる敵キャラクター
//==============================================================
using UnityEngine;
using System.Collections.Generic;

public class EnemyManager : MonoBehaviour
{
    /// <summary>
    /// The enum order matches the order of setPrefabs: InitParameter casts each prefab's index to
    /// this enum, so a value's number is also its index in both stEnemys and setPrefabs.
    /// </summary>
    public enum enENEMY { momiji, igaguri, golden };

    /// <summary>
    /// オブジェクトの出現パターンを決める構造体
    /// <param name="addtimer">前回出現からの時間</param>
    /// <param name="intarval">出現までの時間</param>
    /// </summary>
    public struct stENEMY
    {
        /// <summary>
        /// A negative value means the timer is stopped; CheckObject and RunMoreFall advance it only
        /// while it is zero or more.
        /// </summary>
        public float addtimar;
        public float interval;
        public enENEMY type;
        public GameObject prefab;
    };

    public GameObject[] setPrefabs;        //オブジェクトの中身が入るところ

    public List<stENEMY> stEnemys = new List<stENEMY>();
    /// <summary>
    /// This single timer drives the burst started by MoreFall, separate from the per-type timers in
    /// stEnemys.
    /// </summary>
    stENEMY moreFall = new stENEMY();
    
    bool InitParameter()
    {
        int int_count = 0;
        stENEMY work = new stENEMY();
        foreach (var e in setPrefabs)
        {
            // Each type starts with a stopped timer and a huge interval, so nothing falls until
            // ChangeFallWait is called for that type.
            work.interval = 9999999f;
            work.addtimar = -0.1f;          //追加前提
            moreFall.addtimar = -0.1f;
            work.prefab = e;
            work.type = (enENEMY)int_count++;
            stEnemys.Add(work);
        }
        return true;
    }

    /// <summary>
    /// 落下速度の変更
    /// </summary>
    /// <param name="type"></param>
    /// <param name="time"></param>
    /// <returns></returns>
    public bool ChangeFallWait(enENEMY type, float time)
    {
        // stENEMY is a struct, so this is a copy; without the write-back at the end, the change
        // would be lost.
        stENEMY change = stEnemys[(int)type];          //変更データコピー
        change.interval = time;                        //時間変更
        // Setting the timer to zero also starts it, so this call turns on timed spawning for the
        // type.
        change.addtimar = 0.0f;
        stEnemys[(int)type] = change;                  //再代入データ

        Debug.Log("落下変更" + (int)type + ":" + stEnemys[(int)type].addtimar);

        return true;
    }

    // Use this for initialization
    void Start()
    {
        InitParameter();
    }

    // Update is called once per frame
    void Update()
    {
        if (CheckObject())
        {
            Debug.Log("オブジェクト追加！！");
        }
        RunMoreFall();
    }

    /// <summary>
    /// 時限式の落下
    /// </summary>
    /// <returns></returns>
    bool CheckObject()
    {
        bool bo_Add = false;
        bool bo_Ret = false;    //どれかが追加された
        for (int i = 0; i < stEnemys.Count; i++)
        {
            bo_Add = false;

            stENEMY change = stEnemys[i];   //代入データ

            // Example: with interval 2 and about 0.016 s per frame, the timer passes 2 after about
            // 125 frames, then restarts from zero.
            if (change.addtimar >= 0.0f)
            {
                change.addtimar += Time.deltaTime;
            }
            if (change.addtimar > change.interval)
            {
                change.addtimar = 0.0f;
                bo_Add = true;
            }

            // The modified copy must be written back, or the timer would never advance.
            stEnemys[i] = change;   //代入

            if(bo_Add)
            {
                // The type's number is used as the index into setPrefabs.
                AddObject((int)change.type);    //オブジェクトの追加
                bo_Ret = true;
            }
        }

        return bo_Ret;
    }

    /// <summary>
    /// 短時間で一気に落としたいとき
    /// </summary>
    /// <param name="type"></param>
    /// <param name="time"></param>
    /// <returns></returns>
    public bool MoreFall(enENEMY type,float time)
    {
        Debug.Log("Call:MoreFall");
        moreFall.type = type;
        moreFall.interval = time;
        moreFall.addtimar = 0.0f;

        return true;
    }

    /// <summary>
    /// 短時間で一気に落下させる
    /// </summary>
    /// <returns></returns>
    bool RunMoreFall()
    {
        // While the burst is active, one object spawns every frame, so the count depends on frame
        // rate: with time 0.5 at 60 fps, that is about 31 objects. This includes the frame that
        // stops the timer.
        if(moreFall.addtimar >= 0.0f)
        {
            moreFall.addtimar += Time.deltaTime;
            if(moreFall.addtimar > moreFall.interval)
            {
                moreFall.addtimar = -0.1f;
            }
            AddObject((int)moreFall.type);
        }
        return true;
    }
    
    /// <summary>
    /// オブジェクトの出現
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public bool AddObject(int type)
    {
        //このオブジェクトの大きさを取得
        float wide = transform.localScale.x / 2.0f;    //横幅
        float height = transform.localScale.y / 2.0f;    //立幅

        //　　左下　　
        float minx = transform.position.x - wide;    //Xの最小値を定める
        // The spawn area is this object's scale centred on its position: at position (0,5) and
        // scale (4,1), x falls in [-2,2] and y in [4.5,5.5].
        float maxx = transform.position.x + wide;    //Xの最大値を定める
        float miny = transform.position.y - height;    //Yの最小値を定める
        float maxy = transform.position.y + height;    //Yの最大値を定める

        //オブジェクトの出現位置を決めるランダム
        float rndx = Random.Range(minx, maxx);
        float rndy = Random.Range(miny, maxy);
        // Every object spawns at the same fixed depth.
        float rndz = -0.14f;

        Vector3 tmpos = new Vector3(rndx, rndy, rndz);

        //出現位置にオブジェクトを生成
        Instantiate(setPrefabs[type], tmpos, Quaternion.identity);

        return true;
    }
}
