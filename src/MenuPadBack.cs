/*
 * Invokes OnBack when the back input is pressed or the object is clicked, so pad and mouse share
 * one back action.
 */
using UnityEngine;
using Invector;
using UnityEngine.Events;
using UnityEngine.EventSystems;
public class MenuPadBack : MonoBehaviour, IPointerClickHandler
{
    
    
    public UnityEvent OnBack;
    public GenericInput backButton = new GenericInput("B", "Start", "Start");
    
    void Update()
    {
        if (backButton.GetButtonDown())
        {
            OnBack.Invoke();
        }
    }

    public void OnPointerClick(PointerEventData pointerEventData)
    {

        OnBack.Invoke();
    }
}
