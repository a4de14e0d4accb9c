/*
 * Opens the door when anything enters its trigger and closes it on exit. Both animators get the
 * same "in" bool.
 */
using UnityEngine;


public class door : MonoBehaviour
{
	public GameObject DoorWrapper;


	void OnTriggerEnter2D(Collider2D collision) {
		
		DoorWrapper.GetComponent<Animator> ().SetBool ("in", true);
		GetComponent<Animator> ().SetBool ("in", true);
	}

	void OnTriggerExit2D(Collider2D collision) {
		DoorWrapper.GetComponent<Animator> ().SetBool ("in", false);
		GetComponent<Animator> ().SetBool ("in", false);
	}

	/// <summary>
	/// A body resting against the door keeps setting "in" to true, which holds it open during the
	/// contact.
	/// </summary>
	void OnCollisionStay2D(Collision2D collision) {
		DoorWrapper.GetComponent<Animator> ().SetBool ("in", true);
		GetComponent<Animator> ().SetBool ("in", true);
	}
}
