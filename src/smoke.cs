/*
 * When the player enters, fires the "in" trigger on the Parent object's animator.
 */
using UnityEngine;


public class smoke : MonoBehaviour
{
	public GameObject Parent;

	void OnTriggerEnter2D(Collider2D collision) {
		if (collision.tag == "player") {
			Parent.GetComponent<Animator> ().SetTrigger ("in");
		}

	}
}
