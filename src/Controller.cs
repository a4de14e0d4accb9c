/*
 * Drives the player from on-screen buttons and the keyboard. Each instance is a button marked left
 * or right; pressing it sets processed and flips the sprite, and FixedUpdate then sets the
 * horizontal velocity. Update does the same for held arrow keys and handles Space, and Jump serves
 * a UI jump button. Both jump paths share an 0.8 s cooldown. AnimateState chooses between the
 * "editStage1" and "right" animator bools using the static TriggerEditObject that Character sets.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Controller : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	public bool right;
	public bool left;
	public bool jumping;
	float timerJump;
	public float speed = 1;


	public GameObject PlayerWrap;
	public GameObject Player;
    
	public bool processed;

	public static bool TriggerEditObject;


	public void OnPointerDown(PointerEventData eventData){
		processed = true;
		if (left) {			
			// A negative x scale mirrors the sprite to face left at the same 0.6764933 size.
			Player.transform.localScale = new Vector2(-0.6764933f,0.6764933f);
		} else {
			Player.transform.localScale = new Vector2(0.6764933f,0.6764933f);
		}


	}

	public void OnPointerUp(PointerEventData eventData){
		processed = false;
		Player.gameObject.GetComponent<Animator> ().SetBool ("right", false);
		Player.gameObject.GetComponent<Animator> ().SetBool ("editStage1", false);
	}


	void FixedUpdate(){

		//Таймер прыжка
		if(timerJump > 0)
			timerJump = timerJump - Time.deltaTime;
		else
		{
			timerJump = 0;
		}


		//передвижение

		if (right && processed && !left || Input.GetKeyDown (KeyCode.RightArrow)) {
			// Only x is replaced; y keeps its current value so gravity and jumps carry on.
			PlayerWrap.GetComponent<Rigidbody2D>().velocity = new Vector2(1 * speed, PlayerWrap.GetComponent<Rigidbody2D>().velocity.y);
			AnimateState();
		}else if( left && processed && !right || Input.GetKeyDown (KeyCode.LeftArrow)) {
			PlayerWrap.GetComponent<Rigidbody2D>().velocity = new Vector2(-1 * speed, PlayerWrap.GetComponent<Rigidbody2D>().velocity.y);
			AnimateState();
		}



	}



	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKey (KeyCode.RightArrow)) {
			PlayerWrap.GetComponent<Rigidbody2D>().velocity = new Vector2(1 * speed, PlayerWrap.GetComponent<Rigidbody2D>().velocity.y);
			AnimateState();
			}else if(Input.GetKey (KeyCode.LeftArrow)) {
			PlayerWrap.GetComponent<Rigidbody2D>().velocity = new Vector2(-1 * speed, PlayerWrap.GetComponent<Rigidbody2D>().velocity.y);
			AnimateState();
			}

		if (Input.GetKeyUp (KeyCode.RightArrow)) {
			Player.gameObject.GetComponent<Animator> ().SetBool ("right", false);
			Player.gameObject.GetComponent<Animator> ().SetBool ("editStage1", false);
		} else if (Input.GetKeyDown (KeyCode.Space) && timerJump <= 0) {

			// Starts the cooldown and pushes the wrapper up with a 1200-unit force. Jump repeats
			// this for the UI button.
			timerJump = 0.8f;
			Player.gameObject.GetComponent<Animator> ().SetTrigger ("jump");
			PlayerWrap.GetComponent<Rigidbody2D> ().AddForce (new Vector2 (0, 1200));

		}
	}

	public void Jump(){		
		if(timerJump <= 0)
		{
		
			
			timerJump = 0.8f;
			Player.gameObject.GetComponent<Animator> ().SetTrigger ("jump");
			PlayerWrap.GetComponent<Rigidbody2D> ().AddForce (new Vector2 (0, 1200));
		}

	}

	private void AnimateState()
	{
		if (TriggerEditObject) {
			// Trigger object is true
			Player.gameObject.GetComponent<Animator> ().SetBool ("right", false);
			Player.gameObject.GetComponent<Animator> ().SetBool ("editStage1", true);
		} else {
			// Trigger object is false
			Player.gameObject.GetComponent<Animator> ().SetBool ("editStage1", false);
			Player.gameObject.GetComponent<Animator> ().SetBool ("right", true);
		}
	}
	public void DeleteAllSaves(){
		// This wipes every PlayerPrefs key, including FirstStart, lifes, pro and the map progress
		// values.
		PlayerPrefs.DeleteAll ();
	}


}
