/*
 * Destroys its own GameObject after 1 second counted in FixedUpdate.
 */
using UnityEngine;

public class bullet : MonoBehaviour
{
	float timer = 1;
	
	
	
	void FixedUpdate(){

		timer = timer - Time.deltaTime;
		if (timer <= 0) {

			Object.Destroy (gameObject);

		}


		}

}
