/*
 * Shows activateButton while a Player-tagged collider stays in this trigger, and hides it when
 * that collider leaves.
 */
using UnityEngine;

public class OpenWeaponBox : MonoBehaviour 
{

	public GameObject activateButton;

	void Start () 
	{
		
	}
	
	void Update () 
	{
		
	}

	void OnTriggerStay(Collider player)
	{
		if (player.gameObject.CompareTag("Player"))
		{
			activateButton.SetActive (true);
		}
	}

	void OnTriggerExit(Collider player)
	{
		if (player.gameObject.CompareTag("Player"))
		{
			activateButton.SetActive (false);
		}
	}
}
