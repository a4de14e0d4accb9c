/*
 * Moves the bird 0.1 units per frame and flips its direction and facing every timer seconds.
 */
using UnityEngine;

public class bird : MonoBehaviour
{
	public float timer;
	private float timeLeft;

	private bool rightSide;



	void Update(){

		// timeLeft starts at 0, so the first frame switches to rightSide and begins a full timer
		// period.
		timeLeft = timeLeft - Time.deltaTime;


		if (rightSide) {
			// The step is per frame, not scaled by deltaTime, so speed follows the frame rate.
			transform.Translate (new Vector3 (-0.1f, 0, 0));
			transform.localScale = new Vector3 (1f, 1f, 1);

		} else {
			transform.Translate (new Vector3 (0.1f, 0, 0));
			transform.localScale = new Vector3 (-1f, 1f, 1);

		}

		if(timeLeft <=  0 && rightSide)
		{
			rightSide = false;
			timeLeft = timer;

		}else if(timeLeft <  0 && !rightSide){
			timeLeft = timer;
			rightSide = true;
		}
	}


	
	
}
