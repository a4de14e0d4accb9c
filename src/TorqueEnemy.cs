using UnityEngine;

public class TorqueEnemy : MonoBehaviour
{
	public bool active;
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (active) {
			// Applies an impulse every rendered frame, so the spin-up depends on frame rate.
			GetComponent<Rigidbody2D> ().AddTorque (0.1f, ForceMode2D.Impulse);
		}
	}

}
