/*
 * Finishes an episode when the player reaches this trigger. It plays the window's "end" animation
 * and stores the episode number statically and in PlayerPrefs. After 2 s it saves StartPoint as
 * the checkpoint coordinates and loads "Menu".
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class endEpisode : MonoBehaviour
{
	public GameObject ConvasWindow;

	public int EpisodeNumber;

	public GameObject StartPoint;

	void OnTriggerEnter2D(Collider2D collision) {
		

		if (collision.tag == "player") {
				ConvasWindow.GetComponent<Animator> ().SetTrigger ("end");
				StartGame.StartEpisodeNumber = EpisodeNumber;
				PlayerPrefs.SetInt ("StartEpisodeNumber", EpisodeNumber);
				StartCoroutine (BackToMenu());
			}
	}

	IEnumerator BackToMenu(){

		yield return new WaitForSeconds (2);
		// These keys are the ones Character.Start reads when FirstStart is 1.
		PlayerPrefs.SetFloat ("PointPositionX", StartPoint.transform.position.x);
		PlayerPrefs.SetFloat ("PointPositionY", StartPoint.transform.position.y);

		SceneManager.LoadScene ("Menu");
	}
}
