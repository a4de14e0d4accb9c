/*
 * Shows one map's completion percentage and locks the next level below 50%. Awake loads every
 * saved entry into the shared TriggerProgressMap.ProgressArray and then takes this map's value.
 * Update refreshes the label and the lock.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgressMap : MonoBehaviour
{
  
    public GameObject NextLevelBlock;
	public int progress;
	public int MapId;
	public GameObject textProgress;
    public bool lastMap;
	// Update is called once per frame
	void Update ()
	{
        textProgress.GetComponent<Text>().text = "Progress : " + progress + "%";

        if(!lastMap){
            // 49 keeps NextLevelBlock active and 50 hides it. The last map never changes the
            // block.
            if (progress >= 50 ) {
                NextLevelBlock.SetActive (false);
            }else{
                 NextLevelBlock.SetActive (true);
            }

            }
	}


	public void Awake(){
		// Reads keys "mapidprogress0", "mapidprogress1" and so on. A missing key gives 0.
		for (int i = 0; i < TriggerProgressMap.ProgressArray.Length; i++) {
			TriggerProgressMap.ProgressArray [i] = PlayerPrefs.GetInt ("mapidprogress" + i);
		}
		// Only MapId 0 and 1 load a value; any other id keeps the progress set in the Inspector.
		switch (MapId) {
		case (0):
			progress = TriggerProgressMap.ProgressArray [MapId];
			break;
		case (1):
			progress = TriggerProgressMap.ProgressArray [MapId];
			break;
		}
	}
}
