/*
 * When the player enters, fires the "out" animator trigger on kol.
 */
using UnityEngine;


public class _MoreKol_One : MonoBehaviour
{
	public GameObject kol;

	void OnTriggerEnter2D(Collider2D collision) {
		if (collision.tag == "player") {
			kol.GetComponent<Animator> ().SetTrigger ("out");

		}

	}
}
