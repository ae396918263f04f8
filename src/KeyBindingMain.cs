/*
 * Builds the key rebinding list and persists bindings. OnEnable destroys every KeyBindField in the
 * scene and creates one field for each Mouse or Keyboard binding of every action not in
 * ignoreActions. SaveBindings serializes the shared PlayerActions set into the Bindings
 * preference. ResetBindings restores the defaults, refreshes the fields and saves. OnDisable
 * refreshes every KeyIcon so on-screen prompts show the new keys, hides the block image and
 * scrolls back to the top.
 */
using InControl;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class KeyBindingMain : MonoBehaviour
{

    public GameObject keyBindFieldPrefab;
    public GameObject containerKeyBindFields;
    private string saveData;
    public GameObject blockImage;
    public List<string> ignoreActions = new List<string>();
    public ControlPanel controlPanel;
    public MenuPadBack backButton;
    public ScrollRect scrollrect;
    public enum TypeController
    {
        Keyboard,
        Mouse,
        Controller,
        
    }

    private void OnEnable()
    {
        // Clears fields from a previous opening so the list is never duplicated.
        foreach (var key in FindObjectsOfType<KeyBindField>())
        {
            Destroy(key.gameObject);
        }
        // Each new child is appended last under the container, so iterating backwards lists the
        // actions in reverse of their Actions order.
        for (int i = PlayerActions._playerActions.Actions.Count - 1; i >= 0; i--)
        {
            
            if (ignoreActions.Contains(PlayerActions._playerActions.Actions[i].Name))
            {
                continue;
            }
            foreach (var bind in PlayerActions._playerActions.Actions[i].Bindings)
            {
                    
                if(bind.DeviceName == "Mouse"||bind.DeviceName == "Keyboard")
                {
                    GameObject go = Instantiate<GameObject>(keyBindFieldPrefab, transform.position, transform.rotation);
                    go.transform.parent = containerKeyBindFields.transform;
                    // Reparenting keeps the world scale, so the local scale is reset to 1 to match
                    // the container.
                    go.transform.localScale = new Vector3(1, 1, 1);
                    
                    go.GetComponent<KeyBindField>().InitKeyBindField(PlayerActions._playerActions.Actions[i].Name, bind.Name, PlayerActions._playerActions.Actions[i], this);
                }
              
            }
        }
        
    }
    public void SaveBindings() {
        saveData = PlayerActions._playerActions.Save();
        PlayerPrefs.SetString("Bindings", saveData);
    }
    private void LoadBindings() {
        if (PlayerPrefs.HasKey("Bindings")) {
            saveData = PlayerPrefs.GetString("Bindings");
            PlayerActions._playerActions.Load(saveData);
        }
    }
    public void ResetBindings() {
        
        // Defaults are restored before the fields refresh so they show the reset keys, and the
        // save after that writes the defaults to the Bindings preference.
        PlayerActions._playerActions.Reset();

        ResetKeyBindFields();

    
        SaveBindings();

        
    }

    public void ResetKeyBindFields()
    {
        foreach (var keyBindField in FindObjectsOfType<KeyBindField>())
        {
            keyBindField.ResetKeyBindField(); 
        }
    }

    void Update()
    {

    }

    private void OnDisable()
    {

        foreach (var keyIcon in FindObjectsOfType<KeyIcon>())
        {
            keyIcon.InitKeyIcon();
        }
        blockImage.SetActive(false);
        // (0, 1) is the top of a vertical ScrollRect, so the list opens scrolled up next time.
        scrollrect.normalizedPosition = new Vector2(0, 1f);
    }
}
