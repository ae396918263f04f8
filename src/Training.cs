/*
 * Briefly shows the store from a fixed camera pose. Four seconds after ShowStoreOpen, it fades the
 * screen and game menu, hides the player and moves the main camera. After holding for 5 s, it
 * restores the camera, player and menu, then destroys the fade screen 2 s later. The main menu
 * stays blocked for the whole sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Training : MonoBehaviour 
{
	public Vector3 cameraShowStorePosition = new Vector3 (247.129f, 95.14163f, 131.5899f);
	public Vector3 cameraShowStoreRotation;
	public FadeScreen fadeScreen;
	public CanvasGroup gameMenu;
	public OpenMainMenu openMainMenu;

	public void ShowStoreOpen()
	{
		// Unity cannot start a coroutine on an inactive object, so the call is skipped in that
		// case.
		if (gameObject.activeInHierarchy) 
		{
			StartCoroutine (ShowStoreOpenCor ());
		}
	}

	IEnumerator ShowStoreOpenCor ()
	{
		GameObject player = GameObject.FindGameObjectWithTag ("Player");

		yield return new WaitForSeconds (4f);
		openMainMenu.canOpenMainMenu = false;
		fadeScreen.Fade (1f, 0.2f);
		gameMenu.DOFade (0, 0.2f);
		yield return new WaitForSeconds (0.2f);
		player.SetActive (false);
		// The camera pose is saved after the fade so it can be put back when the view returns.
		Vector3 baseCameraPosition = Camera.main.transform.position;
		Vector3 baseCameraRotation = Camera.main.transform.eulerAngles;

		Camera.main.transform.position = cameraShowStorePosition;
		Camera.main.transform.eulerAngles = cameraShowStoreRotation;

		yield return new WaitForSeconds (0.2f);
		fadeScreen.Fade (0, 0.2f);
		yield return new WaitForSeconds (5f);
		fadeScreen.Fade (1f, 0.2f);
		yield return new WaitForSeconds (0.2f);
		openMainMenu.canOpenMainMenu = true;

		Camera.main.transform.position = baseCameraPosition;
		Camera.main.transform.eulerAngles = baseCameraRotation;

		player.SetActive (true);
		fadeScreen.Fade (0f, 0.2f);
		gameMenu.DOFade (1f, 0.2f);
		yield return new WaitForSeconds (0.2f);
		Destroy (fadeScreen.gameObject, 2f);
	}
}
