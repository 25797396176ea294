/*
 * A ghost that appears at a random x position and drifts toward the player object "PLAYER_OSAN"
 * for eight seconds. It fades out over its last second and is then destroyed. While the player is
 * inside its trigger, a speed or reverse ghost sets plMove.flgObake; the colision type instead
 * makes its BoxCollider solid. flgPlayerIn records that the player is inside, so expiry can reset
 * the player flag.
 */
using UnityEngine;

public class ObakeMove : MonoBehaviour {

	public AudioClip seInit;
	float smooth;
	float SurvivalTime;	// オブジェクトの生存時間
//オブジェクトの種類を列挙で作成
	public enum enOBAKE_TYPE{
		colision,								// あたり判定ありで1ダメージ エリア内ならずっとダメージ		
		speed,									// 当たり判定あり　プレイヤーの速度上昇
		reverse,								// 当たり判定なし エリア内で入力方向が逆に
	};
	public enOBAKE_TYPE flgObakeType;
	
	GameObject objPlayer;							// Playerオブジェクト格納用
	/// <summary>
	/// Set by OnTriggerEnter and cleared by OnTriggerExit; Update reads it only when the ghost
	/// expires.
	/// </summary>
	bool flgPlayerIn;								// プレイヤーがエリア内

	void Start () {
//初期設定
		//Playerを探索し代入
		objPlayer = GameObject.Find("PLAYER_OSAN");
		
		//ランダムに出現
		gameObject.transform.position = new Vector3(Random.Range(-3.0f, 3.0f), -1.5f, -0.03f);

		//ホーミング弾の追尾時の減速度を指定。
		smooth = 0.001f;
		//オブジェクトの生存時間
		SurvivalTime = 8.0f;
//オブジェクトの種類によって変化
		switch(flgObakeType){
		case enOBAKE_TYPE.colision:
			// The colision type gets a solid collider, while speed and reverse stay triggers so
			// the player can pass through them.
			this.transform.GetComponent<BoxCollider>().isTrigger = false;
			break;
		case enOBAKE_TYPE.speed:
			this.transform.GetComponent<BoxCollider>().isTrigger = true;
			break;
		case enOBAKE_TYPE.reverse:
			this.transform.GetComponent<BoxCollider>().isTrigger = true;
			break;
		default:
			break;
		}
		
		//SE
		this.audio.PlayOneShot(seInit);
		
	}
	
//オブジェクトの動き
	void Update () {
		//生存時間を徐々に減らしていく。
		SurvivalTime -= Time.deltaTime;
		
		//設定した生存時間以下になったらオブジェクト消滅
		if(SurvivalTime <= 0){
			// Destroying sends no trigger exit, so a player still inside is reset here.
			if(flgPlayerIn){
				objPlayer.GetComponent<plMove>().flgObake = plMove.enOBAKE.none;
			}
			GameObject.Destroy(this.gameObject);
			return;
		}
		//オブジェクト消滅前点滅して警告
		if(SurvivalTime <= 1.0f){
			// Over the final second, alpha follows the remaining time: with 0.5 seconds left the
			// sprite is half transparent.
			float alpha = SurvivalTime / 1.0f;
			SpriteRenderer obj_Renderer = GetComponent<SpriteRenderer>();
			Color color = obj_Renderer.color;
			color.a = alpha;
			obj_Renderer.color = color;
		}
		
		
		//プレイヤーを追跡
		smooth = 0.4f;
		// Each frame the ghost covers the fraction deltaTime × 0.4 of the remaining distance,
		// about 0.0067 at 60 fps, so it closes in gradually and never passes the target.
		transform.position = Vector3.Lerp(transform.position, objPlayer.transform.position, Time.deltaTime * smooth);
		transform.LookAt(transform);
 
	}
//プレイヤーが触れたときの処理
void OnTriggerEnter(Collider other){
	if("Player" == other.gameObject.tag){
		flgPlayerIn = true;
		switch(flgObakeType){
		case enOBAKE_TYPE.colision:
			this.transform.GetComponent<BoxCollider>().isTrigger = false;
			break;
		case enOBAKE_TYPE.speed:
			objPlayer.GetComponent<plMove>().flgObake = plMove.enOBAKE.speed;
			break;
		case enOBAKE_TYPE.reverse:
			objPlayer.GetComponent<plMove>().flgObake = plMove.enOBAKE.reverse;
			break;
		default:
			break;
		}
	}
}
//プレイヤーが離れた時の処理
void OnTriggerExit(Collider other){
	if("Player" == other.gameObject.tag){
		flgPlayerIn = false;
		// Any exit resets the player flag to none, whatever this ghost's type.
		objPlayer.GetComponent<plMove>().flgObake = plMove.enOBAKE.none;
		}
	}

void OnTrigger(Collider other){
	
	}
}
