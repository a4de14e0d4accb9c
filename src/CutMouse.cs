/*
 * While the left mouse button is held, each frame casts a 2D ray along the segment from the
 * previous mouse world point to the current one. Any collider it hits is passed to Chain.CutMe. A
 * LineRenderer draws that segment as the cut trail.
 */
using UnityEngine;

public class CutMouse : MonoBehaviour
{
	bool cutOn;
	private Vector3 oldMouse;
	private Vector3 currentMouse;
	private LineRenderer line;

	// Use this for initialization
	void Start ()
	{
		line = GetComponent<LineRenderer> ();
	}

	// Update is called once per frame
	void Update ()
	{
            

		if (Input.GetMouseButtonDown (0)) {
			cutOn = true;
			// The cast to Vector2 drops z, so both points lie on the z = 0 plane.
			oldMouse = (Vector2)Camera.main.ScreenToWorldPoint (Input.mousePosition);
		}

		if (Input.GetMouseButtonUp (0)) {
			cutOn = false;
		}

		if (cutOn) {
            
			currentMouse = (Vector2)Camera.main.ScreenToWorldPoint (Input.mousePosition);
			Ray2D ray = new Ray2D( oldMouse,( currentMouse- oldMouse));
			// The ray length is the segment length, so only objects the mouse swept across in this
			// frame are hit.
			RaycastHit2D hit = Physics2D.Raycast (ray.origin, ray.direction,(currentMouse - oldMouse).magnitude);

			if (hit.collider != null) {
				Chain.CutMe (hit.collider.gameObject);
			}
		}



		line.SetPosition (0, currentMouse);
		line.SetPosition (1, oldMouse);

		// Ending each frame with old = current makes the next cast start where this one ended.
		oldMouse = currentMouse;
	}


}
