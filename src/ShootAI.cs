/*
 * Turret that aims at the player while the player is inside its trigger. Every 4.5 s it fires a
 * bullet from ShooSpawn, with an impulse that grows with the distance to the target. Leaving the
 * trigger clears the target and stops both aiming and firing.
 */
using UnityEngine;

public class ShootAI : MonoBehaviour
{
	public GameObject targetObject; 

	public GameObject BulletPrefab;
	public GameObject ShooSpawn;
	public bool canshoot;
	GameObject Clone;

	public float TimerShoot = 4.5f;

	Vector3 oldposition;
	void OnTriggerEnter2D(Collider2D collision) {
		if (collision.tag == "player") {
			targetObject = collision.gameObject;
			canshoot = true;
		}


	}


	void OnTriggerExit2D(Collider2D collision) {
		if (collision.tag == "player") {
			targetObject = null;
			canshoot = false;
		}
	}



	void Update(){
		if (canshoot) {
			TimerShoot = TimerShoot - Time.deltaTime; 
			

			// Lerp clamps t to 1, so once the game has run a second the aim point is simply the
			// target's current position.
			Vector3 dir = Vector3.Lerp (oldposition, targetObject.transform.position, Time.time) - transform.position;


		




			// The -90 offset turns the sprite's up axis, not its right axis, toward the target.
			float angle = Mathf.Atan2 (dir.y, dir.x) * Mathf.Rad2Deg - 90;
			transform.rotation = Quaternion.Euler (0, 0, angle);

			oldposition = targetObject.transform.position;
			if (TimerShoot <= 0) {
				// The timer resets before spawning, so shots come every 4.5 s while the player
				// stays in range.
				TimerShoot = 4.5f;
				// клонируем пулю
				Clone = Instantiate (BulletPrefab , ShooSpawn.transform.position , transform.rotation);
				// The impulse is the spawn-to-target offset times 2. A target 3 units away gets an
				// impulse of magnitude 6.
				Clone.GetComponent<Rigidbody2D> ().AddForce ((targetObject.transform.position - ShooSpawn.transform.position)*2, ForceMode2D.Impulse);

			}
		}
	}
}
