/*
 * Shows the circular weapon menu while the inventory action is held, and ignores input while the
 * main menu is open or blockMenu is set. A press blocks the main menu, can disable shooting and
 * fades every other canvas. A release with a joystick activates the last highlighted item before
 * calling FadeMenu(0f). canOpen stays false until CloseMenu runs, which restores the main menu and
 * canvases and re-enables shooting after 0.2 s.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Invector;
using DG.Tweening;
using System.Collections.Generic;
using System.Collections;

public class OpenCircularMenu : MenuBase 
{

	public GameObject circularMenu;
	public bool blockShooting;
	public OpenMainMenu openMainMenu;
	[HideInInspector]
	public bool blockMenu;
	private bool canOpen = true;
	public List<string> tagsIgnoreFadeUI = new List<string> ();


	void Update () 
	{
		if (openMainMenu.isOpen || blockMenu) {
			return;
		}
		if (PlayerActions._playerActions.openInventory.WasPressed && canOpen) 
		{
			openMainMenu.canOpenMainMenu = false;
			canOpen = false;
			FadeMenu (1f);
			OpenMenu ();
		}
		if (PlayerActions._playerActions.openInventory.WasReleased && !canOpen) 
		{
			// oldMenuItem is -1 when no stick direction picked an available item, and then nothing
			// is equipped.
			if (circularMenu.GetComponentInChildren<CircularMenu>().joystick && circularMenu.GetComponentInChildren<CircularMenu>().oldMenuItem != -1) {
				circularMenu.GetComponentInChildren<CircularMenu>().buttons[circularMenu.GetComponentInChildren<CircularMenu>().oldMenuItem].ActivateButton ();
			} 
			FadeMenu (0f);
		}
	}

	public void OpenMenu ()
	{
		circularMenu.SetActive (true);
		openMenuEvent.Invoke ();
		if (blockShooting) 
		{
			GameObject.FindGameObjectWithTag ("Player").GetComponent<vShooterMeleeInput> ().canShoot = false;
		}
		FadeOtherMenus (true);
	}

	public void CloseMenu ()
	{
		openMainMenu.canOpenMainMenu = true;
		circularMenu.SetActive (false);
		closeMenuEvent.Invoke ();
		canOpen = true;
		FadeOtherMenus (false);
		if (blockShooting) 
		{
			StartCoroutine (CanShoot ());
		}
	}

	private void FadeOtherMenus (bool isFade)
	{
		Canvas[] interfaceCanvases = FindObjectsOfType<Canvas>();
		for (int i = 0; i < interfaceCanvases.Length; i++) 
		{
			Canvas canvas = interfaceCanvases [i];
			// Canvases whose tag is in the list keep their alpha, and a canvas that holds a
			// CircularMenu is skipped as well, so it stays visible.
			if (tagsIgnoreFadeUI.Find (x => x == canvas.tag) != null)
			{
				continue;
			}
			if (!canvas.GetComponent<CircularMenu>())
			{
				if (isFade) 
				{
					canvas.GetComponent<CanvasGroup> ().DOFade (0, 0.1f);
				}
				else 
				{
					canvas.GetComponent<CanvasGroup> ().DOFade (1, 0.1f);
				}
			}
		}
	}

	IEnumerator CanShoot()
	{
		yield return new WaitForSeconds (0.2f);
		GameObject.FindGameObjectWithTag ("Player").GetComponent<vShooterMeleeInput> ().canShoot = true;
	}
}
