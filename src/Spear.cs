using UnityEngine;
using System.Collections;

public class Spear : MonoBehaviour
{
	public GameObject CharacterSpearSpown;
	public GameObject SpearPrefab;
	public GameObject character;
	public float spearTime = 0.25f;
	GameObject clone; 

	/// <summary>
	/// Each click spawns a new spear, which its own coroutine then throws.
	/// </summary>
	public void OnMouseDown ()
	{
		clone = Instantiate (SpearPrefab , CharacterSpearSpown.transform.position , Quaternion.identity);
		clone.transform.rotation = new Quaternion (0,0,-90,90);
		// Setting parent keeps the spear's world position.
		clone.transform.parent = CharacterSpearSpown.transform;
		character.GetComponent<Animator> ().SetTrigger ("spear");
		StartCoroutine (SpearTimerAnimation(clone));


	}


	/// <summary>
	/// Таймер анимации. спустя 0.25 кидаем копью
	/// </summary>
	IEnumerator SpearTimerAnimation(GameObject spear){
		// The spearTime delay (0.25 s) lets the "spear" animation reach the throw before physics
		// takes over.
		yield return new WaitForSeconds (spearTime);
		spear.GetComponent<Rigidbody2D> ().isKinematic = false;
		// The impulse is five times the offset from the spawn point to this object: 2 units gives
		// 10.
		spear.GetComponent<Rigidbody2D> ().AddForce ((transform.position - CharacterSpearSpown.transform.position)*5, ForceMode2D.Impulse);
	}
}
