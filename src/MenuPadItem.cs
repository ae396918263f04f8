/*
 * One selectable entry of a MenuPad, with normal, highlighted and activated color sets. MenuPad
 * assigns menuPad and index before calling Init, and the pointer handlers rely on both. When
 * keepActivatedState is set, an activated item ignores highlight and normal calls and keeps its
 * activate colors until another item of the same pad is activated.
 */
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;

public class MenuPadItem : MonoBehaviour, IPointerEnterHandler, IPointerClickHandler
{
    public Color normalColorBackground;
    public Color normalColorText;
    public Color highlightedColorText;
    public Color highlightedColorBackground;
    public Color activateColorBackground;
    public Color activateColorText;
    [Space(10)]
    public bool keepActivatedState;
    /// <summary>
    /// When set, Activate does nothing, so the item cannot be activated by click, pad or switching.
    /// </summary>
    public bool activateEventOff;
    [HideInInspector]
    public bool activated;
    [HideInInspector]
    public bool highlighted;
    [HideInInspector]
    public MenuPad menuPad;
    public UnityEvent OnItemActivate;
    public UnityEvent OnItemHighlighted;
    public UnityEvent OnItemDeactivate;
    public UnityEvent OnInit;
    [HideInInspector]
    public int index;
    public void Init()
    {
        OnInit.Invoke();
    }
    public void HighlightItem()
    {
        // An activated item with keepActivatedState keeps its activate colors while the cursor
        // passes over it.
        if (activated&&keepActivatedState)return;
        highlighted = true;
        GetComponentInChildren<Text>().color = highlightedColorText;
        GetComponent<Image>().color = highlightedColorBackground;
        OnItemHighlighted.Invoke();
    }
    public void NormalItem()
    {
        if (activated && keepActivatedState) return;
        highlighted = false;
        GetComponent<Image>().color = normalColorBackground;
        GetComponentInChildren<Text>().color = normalColorText;
        OnItemDeactivate.Invoke();
    }
    public void Activate()
    {
        if (activateEventOff)
        {
            return;
        }
        // all selectors from menuPad set to not activated
        for (int i = 0; i < menuPad.scrollItems.Count; i++)
        {
            // activated is cleared before NormalItem, otherwise the keepActivatedState guard would
            // leave the previously activated item colored. This loop also resets this item, and
            // its activate colors are applied after the event.
            menuPad.scrollItems[i].activated = false;
            menuPad.scrollItems[i].NormalItem();
        }
        OnItemActivate.Invoke();
        
        // Set after OnItemActivate, so listeners still see the state from before this activation.
        activated = true;
        if (keepActivatedState)
        {
            GetComponentInChildren<Text>().color = activateColorText;
            GetComponent<Image>().color = activateColorBackground;
        }
        
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Moves the shared pad cursor so later pad input continues from the hovered item.
        menuPad.curMenuItem =index;
        menuPad.SelectCurItem(true);
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        Activate();
    }
}
