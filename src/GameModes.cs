/*
 * Drives the game mode picker. Input in Update moves the selected index forward or back with
 * wraparound. SelectGameMode updates the button sprites or rolls the move back when the target
 * mode is blocked. The load button hands the selected mode's level name to LoadLevel. Start
 * unblocks the second mode when the HordeModeOpen preference equals 1.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Invector;

[System.Serializable]
public class GameModeButton
{
    public string nameLoadedLevel;
    public Sprite selectedSprite;
    public Sprite unSelectedSprite;
    public Image imageButton;
    public Image blockImage;
    public bool modeBloked;
   
}

public class GameModes : MonoBehaviour
{
    public List<GameModeButton> gameModeButtons = new List<GameModeButton>();
    public GenericInput nextGameMode = new GenericInput("B", "Start", "Start");
    public GenericInput prevGameMode = new GenericInput("B", "Start", "Start");
    public GenericInput loadLevelButton = new GenericInput("A", "Start", "Start");
    public LoadLevel loadLevel;

   private int currentGameMode;
  
   /// <summary>
   /// Index held just before the last step, restored by SelectGameMode when the step lands on a
   /// blocked mode.
   /// </summary>
   private int lastGameMode;

    // Start is called before the first frame update
    void Start()
    {
        if(PlayerPrefs.GetInt("HordeModeOpen")== 1)
        {
            // Assumes at least two buttons; index 1 is the mode unlocked by this preference.
            gameModeButtons[1].modeBloked = false;
            gameModeButtons[1].blockImage.gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (loadLevelButton.GetButtonDown())
        {
            LoadGameMode(currentGameMode);
        }
        if (nextGameMode.GetButtonDown())
        {
            lastGameMode = currentGameMode;
            currentGameMode++;
            // Wraps forward: with 3 modes, stepping from 2 gives 3, which becomes 0.
            if(currentGameMode >= gameModeButtons.Count)
            {
                currentGameMode = 0;
            }
            SelectGameMode(currentGameMode);
        }

        if (prevGameMode.GetButtonDown())
        {
            lastGameMode = currentGameMode;
            currentGameMode--;
            if (currentGameMode < 0)
            {
                currentGameMode = gameModeButtons.Count-1;
            }
            SelectGameMode(currentGameMode);
        }
    }
    public void SelectGameMode(int index)
    {
        // currentGameMode has already been moved by the caller. Resetting it to lastGameMode
        // undoes the step and leaves the sprites untouched. Example: with modes 0 to 2 and mode 1
        // blocked, stepping from 0 to 1 returns to 0.
        if (CheackGameModeBlocked(index))
        {
            currentGameMode = lastGameMode;
            return;
        }
        currentGameMode = index;
        foreach (var gameMode in gameModeButtons)
        {
            gameMode.imageButton.sprite = gameMode.unSelectedSprite;
        }
        gameModeButtons[index].imageButton.sprite = gameModeButtons[index].selectedSprite;
    }
    public void LoadGameMode(int index)
    {   
        if (CheackGameModeBlocked(index))
        {
            return;
        }
        // The block check uses index, but the level comes from currentGameMode; Update passes
        // currentGameMode, so both refer to the same mode there.
        loadLevel.StartLoadLevel(gameModeButtons[currentGameMode].nameLoadedLevel);
    }
    private bool CheackGameModeBlocked(int index)
    {
        return gameModeButtons[index].modeBloked;
    }
}
