/*
 * Shows the left- or right-handed gamepad picture from the stored LEFT-HANDED preference, where 1
 * means left, and syncs the toggle on enable. Changing the toggle applies the layout through
 * PlayerActions.
 */
using UnityEngine;

public class GamepadPanel : MonoBehaviour 
{
	public GameObject leftHandedGamepadImage;
	public GameObject rightHandedGamepadImage;
	public MenuPadToggle toggle;

	void OnEnable () 
	{
		if (PlayerPrefs.GetInt ("LEFT-HANDED", 0) == 1) 
		{
			toggle.toggle.isOn = true;
			SetGapepadImage (true);
		} 
		else 
		{
			toggle.toggle.isOn = false;
			SetGapepadImage (false);
		}
	}

	void Update () 
	{
	
	}

	public void SetHandLeftedGamePad (bool value)
	{
		PlayerActions.SetLeftHandedLayout (value);
		SetGapepadImage (value);
	}

	void SetGapepadImage(bool leftHanded)
	{
		if (leftHanded) 
		{
			leftHandedGamepadImage.SetActive (true);
			rightHandedGamepadImage.SetActive (false);
		} 
		else 
		{
			leftHandedGamepadImage.SetActive (false);
			rightHandedGamepadImage.SetActive (true);
		}
	}
	/// <summary>
	/// Re-initialises every PadIconLeftRight once the panel closes, so they reflect any layout
	/// change made here.
	/// </summary>
	void OnDisable () 
	{
		PadIconLeftRight[] icons = FindObjectsOfType<PadIconLeftRight> ();
		foreach (PadIconLeftRight icon in icons) 
		{
			icon.InitPadIcon ();
		}
	}
}
