/*
 * Sets the Animator's JumpDown bool while this object overlaps a collider named exactly
 * JumpTrigger, and clears it on exit, so the animation follows the overlap.
 */
using UnityEngine;

public class AnimTriggers : MonoBehaviour
{
		private Animator animator;

		// Use this for initialization
		void Start ()
		{
				animator = gameObject.GetComponent<Animator> ();
		}

		void OnTriggerEnter (Collider col)
		{
				if (col.gameObject.name == "JumpTrigger") {
                    animator.SetBool ("JumpDown", true);
				}
		}

		void OnTriggerExit (Collider col)
		{	
				if (col.gameObject.name == "JumpTrigger") {
                    animator.SetBool ("JumpDown", false);
				}
		}
}
