/*
 * Component with an empty constructor, Start and Update; it adds no behavior.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class Monetize : MonoBehaviour
{
	
		public Monetize ()
		{
		}

		void Start ()
		{
		}

		void Update ()
		{
		}

	

}
