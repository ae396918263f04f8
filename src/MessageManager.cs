/*
 * Shows short "+value" notices. Each call instantiates a prefab under the object tagged "Message
 * window", fills its MessageItem text, then trims the window to its eight newest entries. The
 * window is looked up once and cached, and both it and the prefab's MessageItem must exist. The
 * instance property creates a manager object on first use if none has registered.
 */
using UnityEngine;

public class MessageManager : MonoBehaviour
{
    private static MessageManager _instance;
    public static MessageManager instance
    {
        get
        {
            if (_instance == null && !_instance)
            {
                GameObject go = new GameObject();
                go.name = "MessageManager";
                _instance = go.AddComponent<MessageManager>();
            }
            return _instance;
        }
    }

    GameObject messageScroll;
    GameObject messageWindow;
    // Use this for initialization
    void Start()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    public void ShowMessage(GameObject messagePrefab, string value, bool needLocalization = false, bool uppercase = true, string localizationtext = "")
    {
        var messageGO = CreateMessageGO(messagePrefab);
        if (needLocalization == false)
        {
            messageGO.GetComponent<MessageItem>().value.text = "+" + value + " ";
            LimitMessages();
        }
        else
        {
            // With value "3" and a translation "Wood", the text becomes "+3 WOOD" when uppercase
            // is true.
            if(uppercase)
            messageGO.GetComponent<MessageItem>().value.text = "+" + value + " "+ Lean.Localization.LeanLocalization.GetTranslationText(localizationtext).ToUpper();
            else
           messageGO.GetComponent<MessageItem>().value.text = "+" + value + " " + Lean.Localization.LeanLocalization.GetTranslationText(localizationtext);
            LimitMessages();
        }
    }

    public void ShowMessageAddAmmo(GameObject messagePrefab, string value, string text)
    {
        var messageGO = CreateMessageGO(messagePrefab);

        // Two translations follow the value, separated by spaces: the "AMMO" entry and the
        // uppercased text.
        messageGO.GetComponent<MessageItem>().value.text = "+" + value + " "+Lean.Localization.LeanLocalization.GetTranslationText("AMMO")+" " + Lean.Localization.LeanLocalization.GetTranslationText(text).ToUpper();
        LimitMessages();
    }

    public GameObject CreateMessageGO(GameObject messagePrefab)
    {
        var messageGO = Instantiate(messagePrefab);
        if (!messageWindow) messageWindow = GameObject.FindGameObjectWithTag("Message window");
        messageGO.transform.parent = messageWindow.transform;
    
        return messageGO;
    }

    void LimitMessages()
    {
        if (!messageWindow) messageWindow = GameObject.FindGameObjectWithTag("Message window");
        var messages = messageWindow.GetComponentsInChildren<MessageItem>().vToList();

        var index = 0;
        // This walks from the last child backwards while counting. The newest eight sit last after
        // reparenting, so they survive; with ten messages, the two at the front are destroyed.
        for (int i = messages.Count - 1; i >= 0; i--)
        {
            index++;
            if (index > 8)
            {
                Destroy(messages[i].gameObject);
            }
        }
    }
}
