/*
 * A radial weapon menu that picks its items by mouse ray through a UI camera or by stick angle,
 * depending on which of the keyboard and joystick flags has been set. Enabling it plays the open
 * sound, initialises every item and clears the selection. Disabling it clears the selection, locks
 * the cursor and calls ActivatePause(false). OpenCircularMenu reads joystick and oldMenuItem to
 * activate the last highlighted item when the open button is released.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using Lean.Localization;
using UnityEngine.EventSystems;
using Invector;
using InControl;

public class CircularMenu : Pause
{
	public List<CircularMenuItem> buttons = new List<CircularMenuItem> ();
	private Vector2 fromVector2M = new Vector2 (0.5f, 1f);
	private Vector2 toVector2M;
	private Vector2 centercircle = new Vector2 (0.5f, 0.5f);
	private Vector2 mousePosition;
	/// <summary>
	/// A value of -1 means nothing is selected, and ResetButtons restores it on each enable and
	/// disable.
	/// </summary>
	public int curMenuItem;
	public int oldMenuItem;

	public GenericInput horizontalStick = new GenericInput("B", "Start", "Start");
	public GenericInput verticalStick = new GenericInput("B", "Start", "Start");
	public GenericInput activateMenuItem = new GenericInput("B", "Start", "Start");

	public AudioSource audioSource;
	public AudioClip openMenuSound;

	[HideInInspector]
	public bool joystick;
	[HideInInspector]
	public bool keyboard;

	public Camera cameraUI;


	void OnEnable () 
	{
		PlayOpenMenuSound ();
		foreach (var item in buttons) 
		{
			// OnEnable is called by hand here so that backgroundImage is fetched before Init can
			// set its override sprite.
			item.OnEnable ();
			item.Init (this);
		}
		ResetButtons ();
		ActivateCursor ();
	}

	void OnDisable () 
	{
		GameObject.FindGameObjectWithTag ("Player").GetComponent<vThirdPersonCamera> ();
		ResetButtons ();
		DisableCursor ();
		ActivatePause (false);
	}

	private void ActivateCursor ()
	{
		Cursor.lockState = CursorLockMode.None;
		Cursor.visible = true;
	}

	private void DisableCursor ()
	{
		Cursor.lockState = CursorLockMode.Locked;
		Cursor.visible = false;
	}

	void ResetButtons ()
	{
		disSelectAllItems ();
		curMenuItem = -1;
		oldMenuItem = -1;
	}


	void Update () 
	{
		if (keyboard) 
		{
			// In keyboard mode, a 2D raycast with zero direction at the mouse's world point on
			// cameraUI finds the item collider under the pointer.
			Vector2 newPos = cameraUI.ScreenToWorldPoint (Input.mousePosition);
			RaycastHit2D hit = Physics2D.Raycast (newPos,Vector2.zero);

			if (hit.collider != null) 
			{
				disSelectAllItems ();
				hit.collider.GetComponent<CircularMenuItem> ().HighlightItem ();
				if (activateMenuItem.GetButtonDown ()) 
				{
					hit.collider.GetComponent<CircularMenuItem> ().ActivateButton (true);
					// After an activation, the cursor checks below are skipped for this frame.
					return;
				}
			} 
			else 
			{
				disSelectAllItems ();
			}
		}

		if (joystick) 
		{
			GetCurrentMenuItem ();
		}

		if (keyboard && !Cursor.visible) 
		{
			ActivateCursor ();
		}

		if (joystick && Cursor.visible) 
		{
			DisableCursor ();
		}
	}
  
	public void GetCurrentMenuItem()
	{
		float v = verticalStick.GetAxis ();
		float h = horizontalStick.GetAxis ();
	
		if (v != 0 || h != 0) 
		{
			// Atan2(h, v) measures clockwise from stick-up, so up is 0° and right is 90°, and
			// negative angles are wrapped into 0–360. With 4 buttons each sector is 90°, so a =
			// 135 gives item 1.
			float a = Mathf.Atan2 (h,v) * Mathf.Rad2Deg;

			if (a < 0) 
			{
				a = a + 360;
			}
			curMenuItem = (int)(a/(360f/buttons.Count));
			// An unavailable sector, or the item that is already highlighted, leaves the highlight
			// unchanged.
			if (buttons [curMenuItem].isAvailable && curMenuItem != oldMenuItem) 
			{
				disSelectAllItems ();
				HighlightCurMenu ();
			}
		}
	}

	public void HighlightCurMenu(CircularMenuItem _button = null)
	{
		if (_button == null) {
			if (curMenuItem != oldMenuItem) {
				oldMenuItem = curMenuItem;
				buttons [curMenuItem].backgroundImage.overrideSprite = buttons [curMenuItem].highlightedSprite;
			}
		}
		else
		{
			if (_button.isAvailable) {
				_button.backgroundImage.overrideSprite = _button.highlightedSprite;
			}
		}
	}

	public void ButtonAction ()
	{
		if (curMenuItem == 0) 
		{
			buttons [curMenuItem].ActivateButton (true);
		}
	}

	public void SetKeyboard(bool active)
	{
		keyboard = active;
	}

	public void SetJoystick(bool active)
	{
		joystick = active;
	}

	public void disSelectAllItems ()
	{
		foreach (var item in buttons) {
			if (item.isAvailable) {
				item.backgroundImage.overrideSprite = item.normalSprite;
			}
		}

	}

	public void PlayItemHighlightedSound ()
	{
		audioSource.Play ();
	}
	public void PlayOpenMenuSound ()
	{
		audioSource.clip = openMenuSound;
		audioSource.Play ();
	}
}
