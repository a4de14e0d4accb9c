/*
 * Button handlers that fire the Maps animator's "in" trigger to open it and "Out" to close it.
 */
using UnityEngine;

public class OpenMenus : MonoBehaviour
{
	public GameObject Maps;


	public void OpenMaps(){
		
		Maps.GetComponent<Animator> ().SetTrigger("in");

	}



	public void CloseMap(){
		Maps.GetComponent<Animator> ().SetTrigger("Out");

	}  



}
