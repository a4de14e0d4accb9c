using UnityEngine;

public class TriggerProgressMap : MonoBehaviour
{
	/// <summary>
	/// Progress in percent of each map, by MapId. ProgressMap loads it from PlayerPrefs.
	/// </summary>
	public static int[] ProgressArray = new int[2];

	public int MapId;
	public int progress;

	/// <summary>
	/// The player passing stores this map's progress under the key that ProgressMap loads.
	/// </summary>
	void OnTriggerEnter2D(Collider2D collision) {
		if (collision.tag == "player") {
			ProgressArray [MapId] = progress;
			PlayerPrefs.SetInt ("mapidprogress" + MapId, progress);
		}
	}
}
