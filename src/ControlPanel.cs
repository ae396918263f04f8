/*
 * A tabbed settings panel. Enabling it returns to the first tab and initialises the sensitivity
 * panel, and the next and previous buttons cycle through the panels with wraparound. Each switch
 * deactivates every panel and tab button, then activates the chosen pair and plays a sound. Key
 * rebinding clears enableControlPanel, so tab switching stops while a key is awaited.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Invector;



public class ControlPanel  : MonoBehaviour
{
	public Invector.GenericInput nextPanelButton = new Invector.GenericInput("B","Start","Start");
	public Invector.GenericInput prevPanelButton = new Invector.GenericInput("B","Start","Start");
	private int currentPanle = 0;
	public Sprite activaButtonSprite;
	public Sprite inactiveBbuttonSprite;
	public MenuPadSoundController soundController;
	public Color activeColor;
	public Color inActiveColor;
	public List<GameObject> panels = new List<GameObject> ();
	public List<Image> buttonsChangePanel = new List<Image> ();
	public SensitivityPanel sensitivityPanel;
	[HideInInspector]
	public bool enableControlPanel = true;
	void OnEnable () 
	{
		currentPanle = 0;
		sensitivityPanel.InitSensitivityPanel ();
		sensitivityPanel.gameObject.SetActive (true);
		ActivatePanel (0);
	}

	void Start () 
	{
	
	}

	void Update () 
	{
		if (!enableControlPanel)
			return;
		if (nextPanelButton.GetButtonDown ()) 
		{
			currentPanle++;
			// Wraps forward: with 3 panels, index 2 advances to 3 and becomes 0.
			if (currentPanle >= panels.Count) 
			{
				currentPanle = 0;
			}
			ActivatePanel (currentPanle);
		}
		if (prevPanelButton.GetButtonDown ()) 
		{
			currentPanle--;
			if (currentPanle < 0) 
			{
				currentPanle = panels.Count - 1;
			}
			ActivatePanel (currentPanle);
		}
	}

	/// <summary>
	/// panels and buttonsChangePanel are indexed together, so both lists need the same order and at
	/// least index+1 entries.
	/// </summary>
	public void ActivatePanel (int index)
	{
		disableAllPanels ();
		panels [index].SetActive (true);
		buttonsChangePanel [index].GetComponentInChildren<Text> ().color = activeColor;
		buttonsChangePanel [index].sprite = activaButtonSprite;
		soundController.PlayActivateSound ();
	}

	void disableAllPanels ()
	{
		foreach (Image icon in buttonsChangePanel) 
		{
			icon.sprite = inactiveBbuttonSprite;
			icon.GetComponentInChildren<Text> ().color = inActiveColor;
			}
		foreach (GameObject panel in panels) {
			panel.SetActive (false);
		}
	}
}
