/*
 * Flips the referenced UI Toggle each time the configured button goes down. One press gives one
 * change, and holding the button does not repeat it.
 */
using Invector;
using UnityEngine;
using UnityEngine.UI;
public class MenuPadToggle : MonoBehaviour
{
    public Toggle toggle;

    public GenericInput changeValueToggle = new GenericInput("B", "Start", "Start");

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (changeValueToggle.GetButtonDown())
        {
            if (toggle.isOn)
            {
                toggle.isOn = false;
            }
            else
            {
                toggle.isOn = true;
            }
        }
    }
}
