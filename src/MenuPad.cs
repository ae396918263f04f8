/*
 * Gamepad and keyboard navigation over the MenuPadItem children. On enable it collects the items,
 * gives each its index and a back-reference, calls Init and highlights item 0. Update handles
 * exit, activation and stepping. A single axis press steps once. Holding the axis for over 0.3
 * seconds repeats the step every 0.2 seconds. All timing uses unscaled time, so navigation still
 * works while the game is paused with a time scale of zero. Items call back into curMenuItem and
 * SelectCurItem on pointer hover, so mouse and pad share one cursor.
 */
using System.Collections.Generic;
using UnityEngine;
using Invector;
using UnityEngine.Events;

public class MenuPad : MonoBehaviour
{
    public MenuPadSoundController soundController;
    [HideInInspector]
    public int curMenuItem;
    public int maxVisibleItems = 1;

    [Header("Проигрывать звук при переключении пунктов меню геймпадом")]
    public bool gamePadSoundSwitchItem;
    public bool firstItemActivateOnStart;
    [Header("Активировать пункт меню при переключении геймпадом")]
    public bool activateItemWithSwitch;
    public UnityEvent OnExit;
    public List<MenuPadItem> scrollItems = new List<MenuPadItem>();
    public GenericInput switchScrollItem = new GenericInput("B", "Start", "Start");

  
    /// <summary>
    /// Unscaled time at which the next auto-repeat step may fire.
    /// </summary>
    private float nextActionTime;
    private float period = 0.2f; 
    public GenericInput activateItem  = new GenericInput("B", "Start", "Start");
    public GenericInput exitFromPanel = new GenericInput("B", "Start", "Start");
    /// <summary>
    /// Unscaled time of the last initial axis press, or 0 once the axis is released.
    /// </summary>
    private float timePressed;
    private void OnEnable()
    {
        nextActionTime = Time.unscaledTime + period;
        // Rebuilt on each enable, so items added or removed while disabled are picked up.
        scrollItems = GetComponentsInChildren<MenuPadItem>().vToList<MenuPadItem>();
        for (int i = 0; i < scrollItems.Count; i++)
        {
            scrollItems[i].menuPad = this;
            scrollItems[i].index = i;
            scrollItems[i].Init();
        }
        ResetMenu();
        if (firstItemActivateOnStart&&scrollItems.Count >0)
        {
            scrollItems[0].Activate();
        }
    }
    public void ResetMenu()
    {
        curMenuItem = 0;
        SelectCurItem(false);
    }
    private void Update()
    {

        if (exitFromPanel.GetButtonDown())
        {
            OnExit.Invoke();
        }
        if(activateItem.GetButtonDown())
        {
            // Assumes scrollItems is not empty.
            scrollItems[curMenuItem].Activate();
        }
        // Axis +1 calls NextItem, which moves to a lower index.
        if (switchScrollItem.GetAxisButtonDown(1)) 
        {
            NextItem();
            nextActionTime = Time.unscaledTime + period;
        }
        else if (switchScrollItem.GetAxisButtonDown(-1) || switchScrollItem.GetButtonTimer(0.3f) && switchScrollItem.GetAxisButtonDown(-1))
        {
            PrevItem();
            nextActionTime = Time.unscaledTime + period;
        }
        // Called after the single-step handling, so timePressed records this frame's press before
        // the hold check.
        keyPressedTimer();
        // Holding starts repeating only 0.3 seconds after the press. After a release timePressed
        // is 0, so this check passes, but nothing happens unless GetAxisButton still reports the
        // axis held.
        if (Time.unscaledTime - timePressed > 0.3f)
        {
            if (Time.unscaledTime > nextActionTime)
            {
                // Adds one period instead of resetting from now. If frames were slow, the next
                // frames step again until nextActionTime catches up.
                nextActionTime += period;

                if (switchScrollItem.GetAxisButton(1))
                {
                    NextItem();
                }
                else if (switchScrollItem.GetAxisButton(-1))
                {
                    
                    PrevItem();
                }
            }
           


        }
    }
    private void NextItem()
    {
        if (gamePadSoundSwitchItem)
        {
            soundController.PlayHighlightSound();
        }
        
        // Decrements with wraparound: with 4 items, stepping from 0 gives 3.
        if (curMenuItem > 0)
        {

            curMenuItem--;
        }
        else
        {
            curMenuItem = scrollItems.Count - 1;
        }
        SelectCurItem(true);
        if (activateItemWithSwitch)
        {
            scrollItems[curMenuItem].Activate();
        }
    }
    private void PrevItem()
    {
        if (gamePadSoundSwitchItem)
        {
            soundController.PlayHighlightSound();
        }
        
       
        // Increments with wraparound: with 4 items, stepping from 3 gives 0.
        if (curMenuItem < scrollItems.Count - 1)
        {
            curMenuItem++;
        }
        else
        {
            curMenuItem = 0;
        }
        SelectCurItem(true);
        if (activateItemWithSwitch)
        {
            scrollItems[curMenuItem].Activate();
        }
    }
    public void SelectCurItem(bool needPlaySound)
    {
        for (int i = 0; i < scrollItems.Count; i++)
        {
            if(i == curMenuItem)
            {
                scrollItems[i].HighlightItem();
            }
            else
            {
                scrollItems[i].NormalItem();
            }
        }
    }
    /// <summary>
    /// Separate from the stepping code, so a press both steps once and starts the hold timer.
    /// </summary>
    private void keyPressedTimer() {
        if (switchScrollItem.GetAxisButtonDown(1) ||switchScrollItem.GetAxisButtonDown(-1)) {
            timePressed = Time.unscaledTime;
        }
        if (switchScrollItem.GetAxisButtonUp())
        {
            timePressed = 0;
        }
    }
}
