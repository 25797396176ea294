/*
 * Sets the background material, tree sprite and cloud sprites from a scene number, and holds a
 * timer that can spawn cloud prefabs as children of this object. ChangeBackGround indexes the
 * arrays directly, so backgrounds needs at least five entries, trees three and clouds two.
 */
using UnityEngine;

public class BackChange : MonoBehaviour {

	enum enBACKGROUND {
		asahi=0 ,
		hiru =1,
		yoru =2 ,
		yoru2 =3 ,
		Yuuhi =4
	};
	
	enum enCloud {
		white,
		black,
	};
	
	
	enum enTREE {
		yellow,
		red,
		black,
	};
	
	public stCLOUD cloud;
	
	/// <summary>
	/// addtimar collects elapsed seconds, and interval is the threshold at which CloudManager
	/// spawns; Start sets it to 2 seconds.
	/// </summary>
	public struct stCLOUD{
		public float addtimar;
		public float  interval;
	};
	
	public Material[] backgrounds;
	public Sprite[] trees;
	public Sprite[] clouds;
	public GameObject[] prefab_cloud;
	int intMaterial =0;

	public GameObject  objBackGround;
	public GameObject  objTree;
	public GameObject  objCloud1;
	public GameObject objCloud2 ;
	
	// Use this for initialization
	void Start () {
		cloud.interval=2.0f;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void CloudManager(){
		cloud.addtimar += Time.deltaTime;
		// The timer resets to 0 instead of subtracting interval, so any overshoot past the
		// threshold is dropped.
		if( cloud.addtimar > cloud.interval) {
			AddCloud();
			cloud.addtimar = 0;
		}
	}
	
	void AddCloud() {
		GameObject clone = Instantiate (prefab_cloud[0],transform.position,Quaternion.identity) as GameObject;
		// Parenting the clone makes it move along with this object.
		clone.transform.parent=this.transform;
	}
	
	/// <summary>
	/// Numbers outside 1 to 8 change nothing. Cases 1 and 2 give the same result, as do 4 and 8,
	/// and 5 and 6. Only cases 5 to 7 set objCloud2, so any other case leaves its sprite as it was.
	/// </summary>
	public void ChangeBackGround(int num) {
		switch (num) {
		case 1:
			objBackGround.renderer.material =backgrounds[0] ;
			objTree.GetComponent<SpriteRenderer>().sprite =trees[0] ;
			objCloud1.GetComponent<SpriteRenderer>().sprite =clouds[0] ;
			break ;
		case 2:
			objBackGround.renderer.material =backgrounds[0] ;
			objTree.GetComponent<SpriteRenderer>().sprite =trees[0] ;
			objCloud1.GetComponent<SpriteRenderer>().sprite =clouds[0] ;
			break ;
		case 3:
			objBackGround.renderer.material =backgrounds[1] ;
			objTree.GetComponent<SpriteRenderer>().sprite =trees[0] ;
			objCloud1.GetComponent<SpriteRenderer>().sprite =clouds[0] ;
			break ;
		case 4:
			objBackGround.renderer.material =backgrounds[4] ;
			objTree.GetComponent<SpriteRenderer>().sprite =trees[1] ;
			objCloud1.GetComponent<SpriteRenderer>().sprite =clouds[0] ;
			break ;
		case 5:
			objBackGround.renderer.material =backgrounds[2] ;
			objTree.GetComponent<SpriteRenderer>().sprite =trees[1] ;
			objCloud1.GetComponent<SpriteRenderer>().sprite =clouds[1] ;
			objCloud2.GetComponent<SpriteRenderer>().sprite =clouds[1] ;
			break ;
		case 6:
			objBackGround.renderer.material =backgrounds[2] ;
			objTree.GetComponent<SpriteRenderer>().sprite =trees[1] ;
			objCloud1.GetComponent<SpriteRenderer>().sprite =clouds[1] ;
			objCloud2.GetComponent<SpriteRenderer>().sprite =clouds[1] ;
			break ;
		case 7:
			objBackGround.renderer.material =backgrounds[3] ;
			objTree.GetComponent<SpriteRenderer>().sprite =trees[2] ;
			objCloud1.GetComponent<SpriteRenderer>().sprite =clouds[1] ;
			objCloud2.GetComponent<SpriteRenderer>().sprite =clouds[1] ;
			break ;
		case 8:
			objBackGround.renderer.material =backgrounds[4] ;
			objTree.GetComponent<SpriteRenderer>().sprite =trees[1] ;
			objCloud1.GetComponent<SpriteRenderer>().sprite =clouds[0] ;
			break ;
			
		default :
			break ;
		}
	}
	
}
