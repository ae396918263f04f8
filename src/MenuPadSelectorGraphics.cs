/*
 * Graphics option selector that can be switched on and off, with a GraphicSettings reference for
 * subclasses to notify after a change.
 */
using UnityEngine;
using UnityEngine.UI;
using Lean.Localization;


public class MenuPadSelectorGraphics : MenuPadSelector
{
    public GraphicSettings graphicSettings;

    public override void ValueChange()
    {
        menuPadSoundController.SwitchSelector();
        if (needLocalization)
        {
            valueUI.text = Lean.Localization.LeanLocalization.GetTranslationText(values[curValueIndex]);
        }
        else valueUI.text = values[curValueIndex];
    }
    public void ActivateSelector()
    {
        // Toggling enabled also starts or stops Unity calling Update, so a deactivated selector
        // ignores pad input.
        enabled = true;
        valueUI.color = activeColor;
    }
    public void DeactivateSelector()
    {
        enabled = false;
        valueUI.color = inactiveColor;
    }
}
