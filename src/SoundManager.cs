/*
 * Queues clips through PlayAudio_ready, rejecting a clip that is already waiting. Each Update
 * plays the queue on this object's AudioSource and then empties it. Each queued clip is stopped
 * and restarted on that one source in turn, so only the last clip queued in a frame ends up
 * playing. SoundUpdate sets a volume of GameAdmin.intAudioBGM divided by 10, on the given
 * transform or else on /BOX_CONTROL/Menu_Sound.
 */
using UnityEngine;
using System.Collections.Generic;


public class SoundManager : MonoBehaviour {
    private	float	soundPlayTime;
    List<AudioClip>	v_audio = new List<AudioClip>();	
	
	// Use this for initialization
	void Start () {
	    soundPlayTime = 0.0f;
	}
	
	// Update is called once per frame
	void Update () {
        PlayAudio_Play();
    }


    public void SoundUpdate( Transform ts=null){
        Transform ta_admin = gameObject.transform.Find("/GameAdmin");

        if( ts ){ // Playerキャラクタとか
            // E.g. an intAudioBGM of 7 gives a volume of 0.7.
            float f_bgm = ta_admin.GetComponent<GameAdmin>().intAudioBGM / 10.0f;
            ts.audio.volume = f_bgm;
        }
        else {
            Transform ta_sound = gameObject.transform.Find("/BOX_CONTROL/Menu_Sound");
            if( ta_sound && ta_admin ){ // 操作BOX
                float f_bgm = ta_admin.GetComponent<GameAdmin>().intAudioBGM / 10.0f;
                ta_sound.audio.volume = f_bgm;
                Debug.Log("音量変更");
            }
            else{
                Debug.Log("Sound無いよ");
            }
        }
    }

// 子要素走査 with debug
    void BaseChildlen(Transform ts ){
        // Sets every AudioSource in the subtree to 0.1, logging each child visited.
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
                Debug.Log("×Not Audio:" + tfChild.name );
            }
        }    
    }

    // 出来ればSE鳴らしておきたいリストに追加する
     // 戻り値falseは音源がダブルリスト
    public bool PlayAudio_ready( AudioClip clip ){
        // 同一audioSourceチェック
        foreach( AudioClip ac in v_audio){
            // Duplicates are only caught while still queued. The list is cleared each time it
            // plays, so the same clip can be queued again next frame.
            if( ac == clip ){ // 同じのあるのでダメよ
                return false;
            }
        }

        // リストにAdd()
        v_audio.Add( clip );
        return true;
    }

    // Play無ければ鳴らしておくね
    bool PlayAudio_Play(){
        if( v_audio.Count <=0 ){
            return false;
        }

        foreach( AudioClip ac in v_audio ){
            AudioSource as_sound = gameObject.GetComponent<AudioSource>();
            as_sound.clip = ac;
            as_sound.Stop();
            as_sound.Play();
        }

        // Clearing here means each clip plays once per queuing.
        v_audio.Clear();

        return true;
    }
}
