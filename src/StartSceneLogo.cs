/*
 * Splash scene: Start runs a coroutine that waits 3 seconds and then loads the "Menu" scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class StartSceneLogo : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		StartCoroutine (StartScene ());
	}

	IEnumerator StartScene(){
		yield return new WaitForSeconds (3);
		SceneManager.LoadScene ("Menu");
	}
	
	
}
