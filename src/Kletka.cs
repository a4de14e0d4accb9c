/*
 * When the player enters, this drops the cage by making it dynamic, fires the kol "in" trigger and
 * enables the cage's AudioSource.
 */
using UnityEngine;


public class Kletka : MonoBehaviour
{
	public GameObject kletka;
	public GameObject kol;


	void OnTriggerEnter2D(Collider2D collision) {
		if (collision.tag == "player") {
			kletka.GetComponent<Rigidbody2D> ().isKinematic = false;
			kol.GetComponent<Animator>().SetTrigger("in");
			kletka.GetComponent<AudioSource> ().enabled = true;

		}

	}
}
