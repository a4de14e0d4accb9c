/*
 * When destroyed, calls removeMeFromList with its own GameObject if a callback was assigned.
 */
using System;
using UnityEngine;

public class Link : MonoBehaviour
{
	public Action<GameObject> removeMeFromList;


	public Link ()
	{
	}
	
	public void OnDestroy()
	{
		if (removeMeFromList != null) {

			removeMeFromList (gameObject);

		}

	}
}
