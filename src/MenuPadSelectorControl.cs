/*
 * Selector for the control type. It always translates its entries, regardless of needLocalization.
 */
using UnityEngine;
using UnityEngine.UI;
using Lean;
using Lean.Localization;

public class MenuPadSelectorControl : MenuPadSelector
{

    public override void ValueChange()
    {
        menuPadSoundController.SwitchSelector();
        valueUI.text = Lean.Localization.LeanLocalization.GetTranslationText(values[curValueIndex]);
    }
    public void SetCurrentControlType(int controlType)
    {
        // Sets the index and label directly, without the sound or ValueChange, so external state
        // can be shown silently.
        curValueIndex = controlType;
        valueUI.text = Lean.Localization.LeanLocalization.GetTranslationText(values[controlType]);
    }
}
