/*
 * Makes a stone dynamic and starts its sound when the player enters the trigger. Update then fades
 * that sound in and back out.
 */
using UnityEngine;

public class CircleStone : MonoBehaviour
{
	float volume;
	float timer = 5;

	public GameObject CircleStoneObject;

	void Update(){

		// volume is not clamped. It rises by 1/3 per second, reaching about 1.67 at the 5 s mark.
		// After that both terms apply, so it falls by 1/6 per second and reaches zero about 10 s
		// later.
		if(CircleStoneObject.GetComponent<AudioSource>().enabled){
			timer = timer - Time.deltaTime;
			volume = volume + (Time.deltaTime/3);
		}

		if (timer <= 0) {
			volume = volume - (Time.deltaTime/2);
		}

		CircleStoneObject.GetComponent<AudioSource> ().volume = volume;
	}


	void OnTriggerEnter2D(Collider2D collision) {
		if (collision.tag == "player") {
			CircleStoneObject.GetComponent<Rigidbody2D> ().isKinematic = false;
			CircleStoneObject.GetComponent<AudioSource> ().enabled = true;
		}

	}
}
