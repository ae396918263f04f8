/*
 * Circular-menu entry for one trap type. Init looks up nameItem in BuildingManager and either
 * shows "amount / maxStock" and marks the entry available, or switches it to the empty sprite.
 * ActivateButton passes nameItem to BuildTraps.SelectBuiling only when the entry is available.
 */
using UnityEngine;
using UnityEngine.UI;

public class CircularItemBuilding : CircularMenuItem
{
    public override void Init (CircularMenu _circularMenu)
    {
        circularMenu = _circularMenu;
        // A trap that is missing from BuildingManager gets the same empty look as one with no
        // stock left.
        if (BuildingManager.instance.GetTrapByName(nameItem) != null)
        {
            // common iteration
            if ((int)BuildingManager.instance.GetTrapByName(nameItem).amount > 0)
            {
                amount = (int)BuildingManager.instance.GetTrapByName(nameItem).amount;
                // setting up the available value
                amountUI.text = amount.ToString() + " <color=#1f1f1f> / " + BuildingManager.instance.GetTrapByName(nameItem).maxStock + "</color>";
                amountUI.enabled = true;
                isAvailable = true;
            }
            else
            {
                SetEmptySection();
            }
        }
        else
        {
            SetEmptySection();
        }
    }

    public override void ActivateButton (bool needCloseMenu = true)
    {
        // if available
        if(!isAvailable) return;
        // FindObjectOfType returns the first active BuildTraps it finds in the scene.
        FindObjectOfType<BuildTraps>().SelectBuiling(nameItem);
    }

    void SetEmptySection ()
    {
        isAvailable = false;
        backgroundImage.overrideSprite = emptySprite;
        amountUI.enabled = false;
    }
}
