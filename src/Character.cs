/*
 * Runs the player character. Start reads PlayerPrefs for the pro flag, the checkpoint position and
 * the saved lives, then places the player and shows the life icons. Update keeps the camera
 * target, its zoom triggers and two parallax layers in step with the player's x. Trigger callbacks
 * save checkpoints, handle death, and set the static Controller.TriggerEditObject flag that
 * Controller reads when it picks animations. After a death with lives left, DeadReturn reloads the
 * scene, and Start then reads the saved values again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.UI;

public class Character : MonoBehaviour
{
	/// <summary>
	/// Зажизни героя
	/// </summary>
	public static int lifes = 3;
	public int CameraZoom = 160;
	public string SceneName;

	public GameObject targetObject; 

	public GameObject  StartPoint;

	public GameObject  solid1;
	public GameObject  solid2;


	public GameObject  Player;

	public GameObject  PlayerRegDoll;

	public GameObject DeadWindow;

	public GameObject DeadInfoemation;

	public GameObject  lifeWrapper;

	public GameObject  infinity;

	public GameObject  Point;
	public GameObject [] lifesImg;

	int firstStart;

	public static int pro;
	// Use this for initialization
	void Start ()
	{
		firstStart = PlayerPrefs.GetInt ("FirstStart");
		pro = PlayerPrefs.GetInt ("pro");
		
		
		
			

		// With pro above zero, the life icons are swapped for the infinity indicator.
		if (pro > 0) {
			lifeWrapper.SetActive (false);
			infinity.SetActive (true);
		} else {
			lifeWrapper.SetActive (true);
			infinity.SetActive (false);
		}
		// FirstStart becomes 1 after any checkpoint is hit, and 0 at game over. The player then
		// spawns at the saved point with the saved lives. Z is fixed at 20.
		if (firstStart == 1) {
			this.transform.position = new Vector3 (PlayerPrefs.GetFloat ("PointPositionX"), PlayerPrefs.GetFloat ("PointPositionY"), 20);
			lifes = PlayerPrefs.GetInt("lifes");
		} else {
			this.transform.position = new Vector3 (-3, -1, 20);
			lifes = 3;
		}
			
			
	
	
		// This turns on the first lifes icons. With lifes at 2, only lifesImg[0] and lifesImg[1]
		// are shown, and the others keep the state set in the scene.
		for (int i = 0; i < lifes; i++) {
			
			lifesImg [i].SetActive (true);
		}
	}

	// Update is called once per frame
	void Update ()
	{
		// The camera target leads the player by 2 units on x, with a fixed y and z = -50.
		targetObject.transform.position = new Vector3(this.transform.position.x + 2, -1.1f, -50);


		// The opposite trigger is reset each frame so that only one zoom trigger stays queued.
		// With CameraZoom at 160, the camera zooms in once x passes 160.
		if (this.transform.position.x > CameraZoom) {
			targetObject.GetComponent<Animator> ().ResetTrigger("zoomOut");
			targetObject.GetComponent<Animator> ().SetTrigger ("zoomIn");
		} else {
			targetObject.GetComponent<Animator> ().ResetTrigger("zoomIn");
			targetObject.GetComponent<Animator> ().SetTrigger ("zoomOut");
		}

		// Parallax: solid1 moves 0.05 units back for each unit the player advances, and solid2
		// moves 0.09. At x = 100, solid1 sits at x = -5 and solid2 at x = -12.
		solid1.transform.position = new Vector3 (this.transform.position.x *-0.05f ,-1,95);
		solid2.transform.position = new Vector3 (this.transform.position.x *-0.09f - 3,5,90);
	}


	/// <summary>
	/// While the player stays on an "editObject" trigger, the shared static flag makes
	/// Controller.AnimateState use the edit animation.
	/// </summary>
	public void OnTriggerStay2D(Collider2D collision){
		switch (collision.tag) {
		case "editObject":
			Controller.TriggerEditObject = true;
			Player.gameObject.GetComponent<Animator> ().SetBool ("editIdle", true);
			break;
		}
	}

	public void OnTriggerEnter2D(Collider2D collision) {

		switch (collision.tag) {
		case "DeadPoint":
			Point = collision.gameObject;

			// Marks FirstStart and saves the lives so the next load resumes at this checkpoint.
			PlayerPrefs.SetInt ("FirstStart", 1);
			PlayerPrefs.SetInt ("lifes", lifes);
			PlayerPrefs.SetFloat ("PointPositionX", Point.transform.position.x);
			PlayerPrefs.SetFloat ("PointPositionY", Point.transform.position.y);
			break;
		case "dead-object":

			// The ragdoll replaces the visible player. Disabling the collider and setting gravity
			// to zero stops this body from reacting while the ragdoll falls.
			PlayerRegDoll.SetActive (true);
			Player.SetActive (false);

			GetComponent<CapsuleCollider2D> ().enabled = false;
			GetComponent<Rigidbody2D> ().gravityScale = 0;

			 
			// A pro player always takes the respawn path and still loses a life. Without pro,
			// lifes 1 becomes 0 and the scene reloads. At 0, the game-over info is shown and
			// FirstStart is cleared, so the next Start uses (-3, -1) and 3 lives.
			if (lifes > 0 ||  pro > 0 ) {
				lifes--;
				StartCoroutine (DeadReturn ());
			} else {
				DeadInfoemation.SetActive (true);
				PlayerPrefs.SetInt ("FirstStart", 0);
			}
			// The saved count is read back only when FirstStart is 1. Before any checkpoint, the
			// reload restarts with 3 lives.
			PlayerPrefs.SetInt ("lifes", lifes);
			break;

		}
	}

	public void OnTriggerExit2D(Collider2D collision) {
		// Leaving any trigger clears the edit flag, not only an "editObject" trigger.
		Controller.TriggerEditObject = false;
		Player.gameObject.GetComponent<Animator> ().SetBool ("editIdle", false);
	}


	/// <summary>
	/// Перезагрузка сцены при смерти героя
	/// </summary>
	IEnumerator DeadReturn(){
		// Waits 2 s for the ragdoll, plays the "dead" window animation, then waits 1 s more before
		// reloading SceneName.
		yield return new WaitForSeconds (2);
		DeadWindow.GetComponent<Animator> ().SetTrigger ("dead");
		yield return new WaitForSeconds (1);
		SceneManager.LoadScene (SceneName);
	}

}
