/*
 * When the player enters, fires the "in" trigger on all six kol animators in the same frame.
 */
using UnityEngine;


public class MoreKol : MonoBehaviour
{
	public GameObject kol1;
	public GameObject kol2;
	public GameObject kol3;
	public GameObject kol4;
	public GameObject kol5;
	public GameObject kol6;


	void OnTriggerEnter2D(Collider2D collision) {
		// All six fields must be assigned with Animators, since each is used without a check.
		if (collision.tag == "player") {
			kol1.GetComponent<Animator> ().SetTrigger ("in");
			kol2.GetComponent<Animator> ().SetTrigger ("in");
			kol3.GetComponent<Animator> ().SetTrigger ("in");
			kol4.GetComponent<Animator> ().SetTrigger ("in");
			kol5.GetComponent<Animator> ().SetTrigger ("in");
			kol6.GetComponent<Animator> ().SetTrigger ("in");
		}

	}
}
