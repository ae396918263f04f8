/*
 * Toggles the in-game main menu on a button press while canOpenMainMenu is true. Opening pauses
 * SoundManager, disables the wave controller, blocks the player's roll and shoot, frees the cursor
 * and fades the other canvases out. Time is frozen through the inherited ActivatePause only once a
 * fade finishes and the menu is still open. CloseMainMenu undoes each step, fires OnClose and
 * relocks the cursor.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using Invector;
using DG.Tweening;
public class OpenMainMenu : Pause
{
    public GenericInput openMainMenu = new GenericInput("B", "Start", "Start");
    public GameObject mainMenu;
    public WaveController waveController;
    public CanvasGroup mainMenuCanvasGroup;
    public MenuPadSoundController soundController;
    bool mainPatrOpen = true;

    [HideInInspector]
    public bool isOpen;
    /// <summary>
    /// Canvas tags to skip when fading. They are consulted only while needUseTagIgnore is true.
    /// </summary>
    public List<string> tagsIgnoreFadeUI = new List<string>();

    [HideInInspector]
    public bool canOpenMainMenu = true;
    public UnityEvent OnClose;
    GameObject player;

    [HideInInspector]
    public bool needUseTagIgnore;

    // Use this for initialization
    void Start()
    {
       player = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {
        if (canOpenMainMenu)
        {
            if (openMainMenu.GetButtonDown() && mainMenu.activeInHierarchy == false)
            {
                SoundManager.instance.Pause(true);
                waveController.enabled = false;
                player.GetComponent<vShooterMeleeInput>().canRoll = false;
                soundController.PlayOpenMenuSound();
                isOpen = true;
                player.GetComponent<vShooterMeleeInput>().canShoot = false;
                GetComponent<Canvas>().enabled = false;
                GetComponent<Canvas>().enabled = true;
                mainMenu.SetActive(true);
                Cursor.lockState = CursorLockMode.None;
                Cursor.visible = true;
                FadeOtherMenus(true);
            }
            else if (openMainMenu.GetButtonDown() && mainMenu.activeInHierarchy == true)
            {
                CloseMainMenu();
            }
        }
    }

    void FadeOtherMenus(bool isFade)
    {
        // Every faded canvas must carry a CanvasGroup. Time is slowed only after a fade-out
        // completes.
        var canvases = FindObjectsOfType<Canvas>();
        for (int i = 0; i < canvases.Length; i++)
        {
            Canvas canvas = canvases[i];
            if (needUseTagIgnore)
            {
                if (tagsIgnoreFadeUI.Find(x => x == canvas.tag) != null) continue;
            }
            if (isFade)
            {
                
                canvas.GetComponent<CanvasGroup>().DOFade(0f, 0.1f).OnComplete(FadeValue0);
            }
            else
            {
                canvas.GetComponent<CanvasGroup>().DOFade(1f, 0.1f);
            }
        }
    }

    void FadeValue0()
    {
        // Each canvas completion calls this, so the pause may be applied several times. The isOpen
        // check stops a fade that ends after closing from freezing time again.
        if (isOpen)
            ActivatePause(true);
    }

    public void OpenMainPart(bool open)
    {
        canOpenMainMenu = open;
    }

    public void CloseMainMenu()
    {
        SoundManager.instance.Pause(false);
       
        waveController.enabled = true;
        player.GetComponent<vShooterMeleeInput>().canRoll = true;
        player.GetComponent<vShooterMeleeInput>().canShoot = true;
        OnClose.Invoke();
        isOpen = false;
        // Time is restored before the fade back in, so those fades run at normal speed.
        ActivatePause(false);
        mainMenu.SetActive(false);
        FadeOtherMenus(false);
        canOpenMainMenu = true;
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }

    private void OnDisable()
    {
        SoundManager.instance.pauseActive = false;
    }
}
