/*
 * Opens and closes a crafting menu from a workbench trigger. The trigger callbacks set
 * canOpenCraftMenu while the Player is inside. Update checks the close input before the open
 * input, so a frame that opens the menu cannot also close it. Opening pauses the game, blocks
 * circular menus and the main menu, stops the player rolling and shooting, fades other
 * CanvasGroups, shows the cursor, and refreshes item text and layouts. Closing undoes each step.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;

public class OpenWorkbenchMenu : MonoBehaviour 
{

	public Invector.GenericInput openCraftMenu = new Invector.GenericInput("A", "Start", "Start");
	public Invector.GenericInput closeCraftMenu = new Invector.GenericInput("A", "Start", "Start");

	public GameObject activateButton;

	public GameObject craftMenu;

	bool canOpenCraftMenu;

	public OpenMainMenu openMainMenu;

	bool workbenchOpen;

	public HideMouse hideMouse;

	public MenuPadSoundController soundController;

	GameObject player;

	public List<RectTransform> rebuildUIs = new List<RectTransform>();

	public List<string> tagsIgnoreFadeUI = new List<string>();

	void Start()
	{
		// The player is looked up once here and reused by OpenCraftMenu and CanRollAndShoot, so a
		// Player-tagged object must exist when this starts.
		player = GameObject.FindGameObjectWithTag ("Player");
	}
		
	void OnTriggerStay(Collider player)
	{
		if (player.tag == "Player") 
		{
			activateButton.SetActive (true);
			canOpenCraftMenu = true;
		}
	}

	void OnTriggerExit(Collider player)
	{
		if (player.tag == "Player") 
		{
			activateButton.SetActive (false);
			canOpenCraftMenu = false;
		}
	}
		
		                 

	void Update()
	{
		CloseCraftMenu ();
		OpenCraftMenu ();
	}

	/// <summary>
	/// closeEventMouse lets a UI callback close the menu without the input. Nothing happens unless
	/// workbenchOpen is set.
	/// </summary>
	public void CloseCraftMenu(bool closeEventMouse = false)
	{
		if (closeCraftMenu.GetButtonDown() || closeEventMouse) 
		{
			if (workbenchOpen) {

				foreach (var item in FindObjectsOfType<OpenCircularMenu>()) 
				{
					item.blockMenu = false;
				}

				soundController.PlayCloseSound ();

				workbenchOpen = false;

				craftMenu.SetActive (false);
				Pause.ActivatePauseStatic (false);
				openMainMenu.canOpenMainMenu = true;
				FadeOtherMenus (false);
				hideMouse.Hide ();
				StartCoroutine (CanRollAndShoot ());
			}
		}
	}

	public void OpenCraftMenu()
	{
		// Returns early while the main menu is open.
		if (openMainMenu.isOpen)
			return;
		if(PlayerActions._playerActions.Use.WasPressed && canOpenCraftMenu)
		{


			player.GetComponent<vShooterMeleeInput> ().canRoll = false;
			player.GetComponent<vShooterMeleeInput> ().canShoot = false;

			foreach (var item in FindObjectsOfType<OpenCircularMenu>()) 
			{
				item.blockMenu = true;
			}

			soundController.PlayOpenMenuSound ();

			workbenchOpen = true;
			craftMenu.SetActive (true);
			activateButton.SetActive (false);
			// Clearing this stops a second open until OnTriggerStay sets it again.
			canOpenCraftMenu = false;
			Pause.ActivatePauseStatic (true);
			openMainMenu.canOpenMainMenu = false;

			FadeOtherMenus (true);


			hideMouse.Show ();

			var items = GetComponentsInChildren<WorkbenchMenuItem> ();
			foreach (var item in items) 
			{
				item.Localizate ();
			}

			foreach (var item in rebuildUIs) 
			{
				LayoutRebuilder.ForceRebuildLayoutImmediate (item);
			}

		}
	}

	IEnumerator CanRollAndShoot()
	{
		// Rolling and shooting come back 0.3 seconds after closing, not at once.
		yield return new WaitForSeconds (0.3f);
		player.GetComponent<vShooterMeleeInput> ().canRoll = true;
		player.GetComponent<vShooterMeleeInput> ().canShoot = true;
	}

	void FadeOtherMenus(bool isFade)
	{
		var canvases = FindObjectsOfType<CanvasGroup> ();
		foreach (var item in canvases) 
		{
			// CanvasGroups whose tag is in tagsIgnoreFadeUI keep their alpha; Find returns null
			// when no tag matches. The craft menu's own CanvasGroup, if it has one, is found too,
			// because this runs after it is activated.
			if (tagsIgnoreFadeUI.Find (x => x == item.tag) != null)
				continue;
			if (isFade)
				item.alpha = 0;
			else
				item.alpha = 1;
		}
	}
}
