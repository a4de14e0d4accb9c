/*
 * Any entering collider, with no tag check, makes bal dynamic.
 */
using UnityEngine;


public class Enemy_bal : MonoBehaviour
{
	public GameObject bal;
	void OnTriggerEnter2D(Collider2D collision) {
		
			bal.GetComponent<Rigidbody2D> ().isKinematic = false;

	}
}
