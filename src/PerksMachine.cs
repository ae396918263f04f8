/*
 * Runs the perks machine: when the player stands in its trigger facing the same way as the machine
 * and presses Use, the player is moved and turned to a fixed spot and the main camera tweens to a
 * set pose. The weapon is then lowered and hidden, and after the hand animation the skills menu
 * opens. ActivatePerksMachine stores the camera pose before moving it, and CloseMenu starts
 * ExitFromPerksMachine, which tweens the camera back to that pose, restores the weapon and input,
 * and fades other canvases back in. canTakePerk stays false from activation until the exit
 * coroutine ends, so a second session can't start mid-sequence, and canClosePerkMenu blocks
 * closing while an injection plays.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.Events;
using Invector;
using System.Collections.Generic;
using UnityEngine.UI;

public class PerksMachine : MonoBehaviour {
    public UnityEvent OnDoAction;

    public UnityEvent OnPlayerEnter;
    public UnityEvent OnPlayerExit;

    /// <summary>
    /// Spot the player is tweened to on activation; an inspector value replaces this default.
    /// </summary>
    public Vector3 targetPlayerPosition = new Vector3(247.129f, 95.14163f, 131.5899f);
    private GameObject player;

    public Quaternion targetPlayerRotation;
    public Vector3 cameraPostition;
    public Vector3 cameraRotation;
    /// <summary>
    /// False from the start of ActivatePerksMachine until ExitFromPerksMachine finishes, and set
    /// true again whenever the component is enabled.
    /// </summary>
    bool canTakePerk = true;
    /// <summary>
    /// Cleared by MakeInjectionIE for its two seconds so the menu can't be closed mid-injection.
    /// </summary>
    bool canClosePerkMenu = true;

    public Animator injectionAnimator;


    /// <summary>
    /// Camera pose captured at activation so ExitFromPerksMachine can tween back to exactly where
    /// the camera was.
    /// </summary>
    private Vector3 oldPosCameraPostion;
    private Vector3 oldPosCameraRotation;

    private bool perksMenuOpen = false;

    public GameObject skillsMenuUI;


	/// <summary>
	/// Layouts forced to rebuild just before the skills menu is shown.
	/// </summary>
	public List<RectTransform> rebuildUIs = new List<RectTransform>();
	/// <summary>
	/// CanvasGroups whose tag is in this list are left untouched by FadeOtherMenus.
	/// </summary>
	public List<string> tagsIgnoreFadeUI = new List<string>();
    public OpenMainMenu openMainMenu;
    public HideMouse hideMouse;


    //button
    public GenericInput openPerksMenu = new GenericInput("E", "A", "A");
    /// <summary>
    /// Checked in Update to close the menu once it is fully open.
    /// </summary>
    public GenericInput closePerksMenu = new GenericInput("E", "A", "A");


	void Start () {
	
	}

    /// <summary>
    /// Re-arms the machine each time the component is enabled.
    /// </summary>
    void OnEnable() {
        canTakePerk = true;
    }

    /// <summary>
    /// Set while a Player collider stays in the trigger and cleared on exit; Update returns at once
    /// while it is false.
    /// </summary>
    bool playerInTriggerArea;

    /// <summary>
    /// The parameter shadows the player field, so this.player is used to store the matched object.
    /// </summary>
    void OnTriggerStay(Collider player) {

        if (player.gameObject.CompareTag("Player"))
            playerInTriggerArea = true;

        if (player.gameObject.CompareTag("Player") && canTakePerk) {

            // Distance between two unit forward vectors: 0 when facing the same way, about 1.41 at
            // 90 degrees, 2 when opposite; the 0.8 limit allows roughly 47 degrees of difference.
            float distance = Vector3.Distance(player.transform.forward, transform.forward);

            if (distance <= 0.8f) {
                OnPlayerEnter.Invoke();
                this.player = player.gameObject;
            }
            else {
                // Facing away clears player, so Update's player check stops the sequence from
                // starting.
                OnPlayerExit.Invoke();
                this.player = null;
            }

        }
    }

    /// <summary>
    /// The tag isn't checked here, so any collider leaving the trigger clears the flag.
    /// </summary>
    void OnTriggerExit(Collider player) {

        playerInTriggerArea = false;
    }
	
	// Update is called once per frame
	void Update () {
        if (!playerInTriggerArea) return;

        // Opening needs Use pressed, a facing player set by OnTriggerStay and canTakePerk; closing
        // needs the menu fully open and no injection running.
        if (PlayerActions._playerActions.Use.WasPressed && !perksMenuOpen) {

            if (player && canTakePerk) {
                // The main menu and all circular menus stay blocked for the whole session;
                // CloseMenu and the exit coroutine release them.
                openMainMenu.canOpenMainMenu = false;
                StartCoroutine(ActivatePerksMachine());
                FadeOtherMenus(true);

                foreach (OpenCircularMenu o in FindObjectsOfType<OpenCircularMenu>()) {
                    o.blockMenu = true;
                }
            }
        } else if(closePerksMenu.GetButtonDown() && perksMenuOpen && canClosePerkMenu) {
            CloseMenu();
        }
    }

    public void CloseMenu() {

        foreach (OpenCircularMenu o in FindObjectsOfType<OpenCircularMenu>())
        {
            o.blockMenu = false;
        }

        perksMenuOpen = false;

        hideMouse.Hide();

        StartCoroutine(ExitFromPerksMachine());
    }

    /// <summary>
    /// A timed sequence: the tweens start at once with their own delays, the weapon is hidden at
    /// 0.5 s and the menu appears 1.6 s after that, about 2.1 s after Use.
    /// </summary>
    IEnumerator ActivatePerksMachine() {
        canTakePerk = false;
        OnDoAction.Invoke();
        // Captured before any tween starts, so the exit returns to the pose from before
        // activation.
        oldPosCameraPostion = Camera.main.gameObject.transform.position;
        oldPosCameraRotation = Camera.main.gameObject.transform.eulerAngles;

        iTween.MoveTo(Camera.main.gameObject, iTween.Hash(
            "x", cameraPostition.x,
            "y", cameraPostition.y,
            "z", cameraPostition.z,
            "time", 2,
            "delay", 1f));

        iTween.RotateTo(Camera.main.gameObject, iTween.Hash(
            "x", cameraRotation.x,
            "y", cameraRotation.y,
            "z", cameraRotation.z,
            "time", 2,
            "delay", 1f));

        // No time is given for the player tweens, so iTween's default duration applies.
        iTween.MoveTo(player, iTween.Hash(
            "x", targetPlayerPosition.x,
            "y", targetPlayerPosition.y,
            "z", targetPlayerPosition.z,
            "delay", 0.5f));
        iTween.RotateTo(player, iTween.Hash(
            "x", targetPlayerRotation.eulerAngles.x,
            "y", targetPlayerRotation.eulerAngles.y,
            "z", targetPlayerRotation.eulerAngles.z,
            "delay", 0.5f));

        // Player input stays off until the exit coroutine turns it back on.
        player.GetComponent<vShooterMeleeInput>().enabled = false;
        // With a shooter weapon in the right hand its equipID goes to the Animator, otherwise 2 is
        // sent, and the EquipItem trigger then plays the equip animation.
        if (player.GetComponent<vShooterManager>().rWeapon) {
            player.GetComponent<Animator>().SetInteger("EquipItemID", player.GetComponent<vShooterManager>().rWeapon.equipID);
        }
        else {
            player.GetComponent<Animator>().SetInteger("EquipItemID", 2);
        }

		player.GetComponent<Animator> ().SetTrigger ("EquipItem");

		// Half a second for the equip animation before the held weapon object is hidden.
		yield return new WaitForSeconds(0.5f);

        if (player.GetComponent<vShooterManager>().rWeapon) {
            player.GetComponent<vShooterManager>().rWeapon.gameObject.SetActive(false);
        } else {
            // Without a shooter weapon this needs vMeleeManager.rightWeapon to be set.
            player.GetComponent<vMeleeManager>().rightWeapon.gameObject.SetActive(false);
        }

        player.GetComponent<Animator>().CrossFadeInFixedTime("Insert Hand", 0.1f);
        yield return new WaitForSeconds(1.6f);

        // Rebuilding first means the menu's layout sizes are current on the frame it appears.
        foreach (RectTransform rectTransform in rebuildUIs) {
            LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransform);
        }

        skillsMenuUI.SetActive(true);
        // Menu items are reset on each opening.
        skillsMenuUI.GetComponent<TableMenu>().ResetAllItems();
		// Set last so Update can't close the menu before it has been shown.
		perksMenuOpen = true;
        hideMouse.Show();
    }

    public void MakeInjection() {
        StartCoroutine(MakeInjectionIE());
    }

    /// <summary>
    /// Hides the menu during the two-second Injection clip and blocks closing until the menu is
    /// shown again.
    /// </summary>
    IEnumerator MakeInjectionIE() {
        canClosePerkMenu = false;

        skillsMenuUI.gameObject.SetActive(false);
        injectionAnimator.Play("Injection");
        yield return new WaitForSeconds(2f);

        skillsMenuUI.gameObject.SetActive(true);
        canClosePerkMenu = true;
    }

    /// <summary>
    /// Reverses activation: the camera returns over 1 s while Back Hand plays, at 1 s the weapon is
    /// shown and re-equipped, and 0.5 s later the main menu, input and faded canvases come back and
    /// canTakePerk re-arms.
    /// </summary>
    IEnumerator ExitFromPerksMachine() {
        skillsMenuUI.SetActive(false);

        iTween.MoveTo(Camera.main.gameObject, iTween.Hash(
            "x", oldPosCameraPostion.x,
            "y", oldPosCameraPostion.y,
            "z", oldPosCameraPostion.z,
            "time", 1f,
            "delay", 0f));

        iTween.RotateTo(Camera.main.gameObject, iTween.Hash(
            "x", oldPosCameraRotation.x,
            "y", oldPosCameraRotation.y,
            "z", oldPosCameraRotation.z,
            "time", 1f,
            "delay", 0f));

        player.GetComponent<Animator>().CrossFadeInFixedTime("Back Hand", 0.1f);
        yield return new WaitForSeconds(1f);
        if (player.GetComponent<vShooterManager>().rWeapon) {
            player.GetComponent<vShooterManager>().rWeapon.gameObject.SetActive(true);
        } else {
            player.GetComponent<vMeleeManager>().rightWeapon.gameObject.SetActive(true);
        }

        if (player.GetComponent<vShooterManager>().rWeapon) {
            player.GetComponent<Animator>().SetInteger("EquipItemID", player.GetComponent<vShooterManager>().rWeapon.equipID);
        } else {
            player.GetComponent<Animator>().SetInteger("EquipItemID", 2);
        }

        player.GetComponent<Animator>().SetTrigger("EquipItem");
        yield return new WaitForSeconds(0.5f);

        openMainMenu.canOpenMainMenu = true;
        player.GetComponent<vShooterMeleeInput>().enabled = true;
        FadeOtherMenus(false);
        canTakePerk = true;
    }

    /// <summary>
    /// Hiding sets alpha to 0 at once, while restoring fades to 1 over 0.15 s with DOTween;
    /// canvases are searched again on each call, so ones created during the session are restored
    /// too.
    /// </summary>
    void FadeOtherMenus(bool isFade) {
        CanvasGroup[] listUI = FindObjectsOfType<CanvasGroup>();

        for (int i = 0; i < listUI.Length; i++) {
            CanvasGroup canvas = listUI[i];

            // Find returns null when no tag matches, so a canvas whose tag is listed is skipped.
            if ((tagsIgnoreFadeUI.Find(x => x == canvas.tag) != null)) {
                continue;
            }

            if (isFade) {
                canvas.alpha = 0f;
            }
            else {
                canvas.DOFade(1f, 0.15f);
            }
        }
    }
}
