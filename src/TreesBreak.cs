/*
 * When the player enters, a tree1 setup plays its sound and particles and fires the parent's "in"
 * animation. A tree2 setup plays its sound and makes the parent a dynamic body that falls.
 */
using UnityEngine;


public class TreesBreak : MonoBehaviour
{
	 
	
		public GameObject ParticleSystem;
		public GameObject parent;
		public bool tree1;
		public bool tree2;

		void OnTriggerEnter2D (Collider2D collision)
		{

			// The two checks are independent, so with both flags set both effects run.
			if (collision.tag == "player" && tree1) {
				GetComponent<AudioSource> ().enabled = true;
				ParticleSystem.SetActive (true);
				parent.GetComponent<Animator> ().SetTrigger ("in");
			}
			if (collision.tag == "player" && tree2) {
				GetComponent<AudioSource> ().enabled = true;
				parent.GetComponent<Rigidbody2D> ().isKinematic = false;
			}

		}

	
}
