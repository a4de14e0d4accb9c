/*
 * UI handler that loads the scene named in SceneName.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class loadScene : MonoBehaviour
{
	public string SceneName;

	public void LoadScene(){
		SceneManager.LoadScene (SceneName);
	}
}
