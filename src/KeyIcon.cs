/*
 * Renders the key prompt for one named action. InitKeyIcon scans the shared PlayerActions for the
 * action whose name equals actionName, then handles each of its Mouse or Keyboard bindings. A
 * binding with a matching KeyImage gets that sprite. Any other binding is shown as text, taken
 * from keyNames when a rename exists. When borderKeyName is set, the text also gets a border
 * sprite and a width picked from the binding name's length. Every matching binding rewrites the
 * same UI, so the last one in Bindings is what stays visible.
 */
using InControl;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class KeyNames
{

    /// <summary>
    /// Binding name as reported by InControl, matched exactly against bind.Name.
    /// </summary>
    public string oldKeyName;
    /// <summary>
    /// Text shown in its place, usually shorter.
    /// </summary>
    public string newKeyName;

}

[System.Serializable]
public class KeyImage
{
    public string keyName;
    public Sprite keyImage;

}

public class KeyIcon : MonoBehaviour
{
    public Text keyNameUI;
    public Image keyImageUI;
    public string actionName;
    public List<KeyImage> keyImages=new List<KeyImage>();
    public bool borderKeyName=true;
    public List<KeyNames> keyNames = new List<KeyNames>();
    public LayoutElement layoutElement;
    public Sprite char1Border;
    public Sprite char2Border;
    public Sprite char3Border;
    public Sprite charMore3Border;

    private void OnEnable()
    {
        // Runs on every enable, and KeyBindingMain calls it again after rebinding.
        InitKeyIcon();
    }
    public void InitKeyIcon()
    {
        foreach (var playerAction in PlayerActions._playerActions.Actions)
        {
            if (playerAction.Name == actionName)
            {
                foreach (var bind in playerAction.Bindings)
                {
                    if (bind.DeviceName == "Mouse" || bind.DeviceName == "Keyboard")
                    {
                        var bindValue = keyImages.Find(x => x.keyName == bind.Name);
                        
                        if (bindValue!= null)
                        {
                            keyNameUI.gameObject.SetActive(false);
                            keyImageUI.gameObject.SetActive(true);
                            keyImageUI.overrideSprite = bindValue.keyImage;
                            GetComponent<Image>().enabled = false;
                            // Icon keys use the same width as a one-character text key.
                            layoutElement.preferredWidth = 36;
                        }
                        else
                        {
                            keyImageUI.gameObject.SetActive(false);
                            keyNameUI.gameObject.SetActive(true);
                            GetComponent<Image>().enabled = true;
                            var smallString = keyNames.Find(x => x.oldKeyName == bind.Name);
                            string value = String.Empty;
                            if (smallString ==null)
                            {
                                value = bind.Name;
                            }
                            else
                            {
                              value=smallString.newKeyName;
                            }
                            keyNameUI.GetComponent<LayoutElement>().enabled = false;
                            // Fixed text height for 1 to 3 characters; the longer case below
                            // reduces it to 42.
                            keyNameUI.GetComponent<RectTransform>().sizeDelta = new Vector2(keyNameUI.GetComponent<RectTransform>().sizeDelta.x,53.3f);
                            if (borderKeyName)
                            {
                                // Switches on the raw binding name, not the renamed value, so a
                                // long name mapped to a short label still gets the wide border.
                                // Example: a 3-character name gives width 50 and char3Border, a
                                // 5-character name falls to default with width 60, and an empty
                                // name also falls to default.
                                switch (bind.Name.Length)
                                {
                                    case 1:
                                        layoutElement.preferredWidth = 36;
                                        GetComponent<Image>().overrideSprite = char1Border;
                                        break;
                                    case 2:
                                        layoutElement.preferredWidth =42;
                                        GetComponent<Image>().overrideSprite = char2Border;
                                        break;
                                    case 3:
                                        layoutElement.preferredWidth = 50;
                                        GetComponent<Image>().overrideSprite = char3Border;
                                        break;
                                    default:
                                        layoutElement.preferredWidth = 60;
                                        GetComponent<Image>().overrideSprite = charMore3Border;
                                        // For long names the text's LayoutElement is turned back
                                        // on so layout can size it.
                                        keyNameUI.GetComponent<LayoutElement>().enabled = true;
                                        keyNameUI.GetComponent<RectTransform>().sizeDelta = new Vector2(keyNameUI.GetComponent<RectTransform>().sizeDelta.x, 42f);
                                        break;


                                }
                                GetComponent<Image>().enabled = true;

                            }
                            else
                            {
                                GetComponent<Image>().enabled = false;
                               
                            }
                            keyNameUI.text = value;

                        }
                           
                    }
                }

            }
        }
    }

   

    void Update()
    {
    
    }
}
