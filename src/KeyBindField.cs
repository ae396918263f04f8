/*
 * One row of the key-binding list. Clicking it starts InControl listening for a new mouse or
 * keyboard binding on its PlayerAction and locks the surrounding UI. Update polls the action, and
 * once listening ends it resets all rows through KeyBindingMain, saves the bindings, unlocks the
 * UI and rebuilds layouts. InitKeyBindField must run before any click or Update, because it
 * supplies the action and KeyBindingMain.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using InControl;
using Lean.Localization;


public class KeyBindField : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler
{
	public Text actionNameTextField;
	private PlayerAction action;
	private KeyBindingMain keyBindingMain;
	private bool listening;
	public KeyIcon keyIcon;
	public Image backgroundImage;
	public Sprite backgroundActiveImage;
	public Sprite backgroundInActiveImage;

	void Start () 
	{
		
	}
	
	void Update () 
	{
		// listening marks that this row started the capture. The first frame in which the action
		// no longer reports listening runs the cleanup once.
		if (listening && !action.IsListeningForBinding)
		{
			listening = false;
			keyBindingMain.ResetKeyBindFields ();
			keyBindingMain.SaveBindings ();
			keyBindingMain.blockImage.SetActive (false);
			keyBindingMain.backButton.enabled = true;
			keyBindingMain.controlPanel.enableControlPanel = true;
			// Rebuilds every RectTransform's layout immediately so the changed key icons and
			// labels are laid out again.
			foreach (RectTransform rect in FindObjectsOfType<RectTransform>()) {
				LayoutRebuilder.ForceRebuildLayoutImmediate (rect);
			}
		}
	}

	public void InitKeyBindField (string actionName, string keyName, PlayerAction action, KeyBindingMain keyBindingMain)
	{
		actionNameTextField.text = LeanLocalization.GetTranslationText(actionName);
		keyIcon.actionName = actionName;
		keyIcon.InitKeyIcon ();
		this.action = action;
		this.keyBindingMain = keyBindingMain;
	}

	public void ListeningForBinding()
	{
		backgroundImage.overrideSprite = backgroundActiveImage;
		keyBindingMain.blockImage.SetActive (true);
		keyBindingMain.controlPanel.enableControlPanel = false;
		keyBindingMain.backButton.enabled = false;
		listening = true;
		keyIcon.keyImageUI.gameObject.SetActive (false);
		keyIcon.keyNameUI.gameObject.SetActive (true);
		keyIcon.keyNameUI.text = LeanLocalization.GetTranslationText ("Press key");
		foreach (var deviceBinding in action.Bindings) 
		{
			// Only mouse and keyboard bindings are replaced; bindings from other devices stay as
			// they are.
			if (deviceBinding.DeviceName == "Mouse" || deviceBinding.DeviceName == "Keyboard") {
				action.ListenForBindingReplacing (deviceBinding);
			}
		}
	}

	public void ResetKeyBindField ()
	{
		foreach (var deviceBinging in action.Bindings) 
		{
			if (deviceBinging.DeviceName == "Mouse" || deviceBinging.DeviceName == "Keyboard") 
			{
				actionNameTextField.text = LeanLocalization.GetTranslationText(action.Name);
				keyIcon.actionName = action.Name;
				keyIcon.InitKeyIcon ();
			}
		}
		backgroundImage.overrideSprite = backgroundInActiveImage;
	}


	public void OnPointerDown (PointerEventData eventData)
	{
		ListeningForBinding ();
	}

	public void OnPointerEnter (PointerEventData eventData)
	{
		backgroundImage.overrideSprite = backgroundActiveImage;
	}

	public void OnPointerExit (PointerEventData eventData)
	{
		// While listening, the row keeps its active background even after the pointer leaves.
		if (!listening) {
			backgroundImage.overrideSprite = backgroundInActiveImage;
		}
	}
}
