/*
 * Destroys itself if the store tutorial is already recorded or the wave is past 1. Otherwise, the
 * player entering its trigger shows the store hint and destroys every listed hint trigger.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShowStoreHints :MonoBehaviour 

{	
	public GameObject storeHintGO;
	public List<GameObject> hintsTriggers = new List<GameObject> ();

	void Start () 
	{
		if (PlayerPrefs.GetString ("Tutorial Store", "No") != "No" || (int)FindObjectOfType<WaveController> ().currentWave > 1) 
		{
			Destroy (this.gameObject);
		}
	}

	void Update () 
	{
	}

	void OnTriggerEnter(Collider player) 
	{
		if (player.gameObject.CompareTag ("Player")) 
		{
			storeHintGO.SetActive (true);
			foreach (GameObject trigger in hintsTriggers) 
			{
				Destroy (trigger);
			}
		}
	}


}
