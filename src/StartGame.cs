using UnityEngine;

public class StartGame : MonoBehaviour
{
	/// <summary>
	/// The last episode ended, set by endEpisode. PlayerPrefs keeps it across restarts.
	/// </summary>
	public static int StartEpisodeNumber;

	void Start ()
	{
		StartEpisodeNumber = PlayerPrefs.GetInt ("StartEpisodeNumber");
	}
}
