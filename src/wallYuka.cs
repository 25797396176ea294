/*
 * Drives this object from the arrow keys each frame. Up moves it 0.01 units along its forward axis
 * and sets the is_running bool, while left and right rotate it 10 degrees per frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class wallYuka : MonoBehaviour {


    Animator animator;

	// Use this for initialization
	void Start () {
        animator = GetComponent<Animator>();
	}

	// Update is called once per frame
	void Update () {
        if (Input.GetKey("up"))
        {
            this.transform.position += this.transform.forward * 0.01f;
            animator.SetBool("is_running", true);
        }
        else
        {
            animator.SetBool("is_running", false);
        }

        if (Input.GetKey("right"))
        {
            this.transform.Rotate(0, 10, 0);
        }
        if (Input.GetKey("left"))
        {
            this.transform.Rotate(0, -10, 0);
        }
	}
}
