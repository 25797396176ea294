using UnityEngine;
using System.Collections;

public class InstantateObjects : MonoBehaviour {
	
	public GameObject prefab;
	
	[Range(0.1f, 1)]
	public float interval = 1;
	
	void Awake()
	{
		// The template stays inactive, and each clone is activated before its torque is applied.
		prefab.SetActive(false);
	}
	
	IEnumerator Start()
	{
		while(true)
		{
			var obj = (GameObject)Instantiate(prefab,
					this.transform.position, Quaternion.identity);
            
			obj.SetActive(true);
			
			obj.rigidbody.AddTorque(Vector3.forward * 1000);
			Destroy(obj, 30);
			// The constant force acts for one second; the clone itself lives 30 seconds.
			Destroy(obj.constantForce, 1f);
			yield return new WaitForSeconds(interval);
		}
	}
}
