/*
 * Drives the results screen. On start it plays the show sound. Each frame it reads five inputs,
 * either switching between the stats and details tabs with a switch sound each time, or firing the
 * reset and main-menu events.
 */
using UnityEngine;
using UnityEngine.Events;
using Invector;
public class ResultMenu : MonoBehaviour
{
    public AudioSource audioSourceShow;
    public AudioSource audioSourceSwitch;

    public GenericInput switchStatContent = new GenericInput("B", "Start", "Start");
    public GenericInput switchDetailsContent = new GenericInput("B", "Start", "Start");
    public GenericInput openDetailsContent = new GenericInput("B", "Start", "Start");
    public GenericInput resetLevel = new GenericInput("B", "Start", "Start");
    public GenericInput loadMainMenu = new GenericInput("B", "Start", "Start");
    public ResultTabController statsTab;
    public ResultTabController detailsTab;

    public UnityEvent resetGameEvent;
    public UnityEvent loadMainMenuEvent;

    // Use this for initialization
    void Start()
    {
        audioSourceShow.Play();
    }

    // Update is called once per frame
    void Update()
    {
        // The reset and main-menu inputs act only while the details content is visible. They are
        // checked before this frame's tab switch, so they see the previous tab state.
        if (resetLevel.GetButtonDown() && detailsTab.content.gameObject.activeInHierarchy)
        {
            resetGameEvent.Invoke();
        }

        if (loadMainMenu.GetButtonDown() && detailsTab.content.gameObject.activeInHierarchy)
        {
            loadMainMenuEvent.Invoke();
        }

        if (switchStatContent.GetButtonDown())
        {
            statsTab.ActivateTab();
            detailsTab.DeactivateTab();
            audioSourceSwitch.Play();
        }

        if (switchDetailsContent.GetButtonDown() || openDetailsContent.GetButtonDown())
        {
            statsTab.DeactivateTab();
            detailsTab.ActivateTab();
            audioSourceSwitch.Play();
        }
    }

    /// <summary>
    /// Brings the screen back to the stats tab without playing the switch sound.
    /// </summary>
    public void InitResultMenu()
    {
        statsTab.ActivateTab();
        detailsTab.DeactivateTab();
    }
}
