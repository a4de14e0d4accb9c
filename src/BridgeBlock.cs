/*
 * Once a collider tagged "player" enters this trigger, both assigned blocks switch from kinematic
 * to dynamic bodies and fall under physics.
 */
using UnityEngine;


public class BridgeBlock : MonoBehaviour
{
	public GameObject block1;
	public GameObject block2;

	void OnTriggerEnter2D(Collider2D collision) {
		// The tag check is case-sensitive, so only objects tagged exactly "player" release the
		// blocks.
		if (collision.tag == "player") {
			block1.GetComponent<Rigidbody2D> ().isKinematic = false;
			block2.GetComponent<Rigidbody2D> ().isKinematic = false;

		}

	}
}
