/*
 * Marks the point busy when a collider carrying v_AIController enters its trigger, and clears the
 * flag on any such exit.
 */
using UnityEngine;
using Invector;

public class SpawnPoint : MonoBehaviour 
{
	[HideInInspector]
	public bool pointBusy;

	void OnTriggerEnter(Collider collider)
	{
		if(collider.GetComponent<v_AIController>())
		{
			pointBusy = true;
		}
	}

	void OnTriggerExit(Collider collider)
	{
		if(collider.GetComponent<v_AIController>())
		{
			pointBusy = false;
		}
	}
}
