/*
 * Any collider entering fires this object's "in" animator trigger.
 */
using UnityEngine;

public class EnemyStaticObject1 : MonoBehaviour
{

	void OnTriggerEnter2D(Collider2D collision) {
		GetComponent<Animator> ().SetTrigger ("in");
	}

}
