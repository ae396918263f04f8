/*
 * A pad-driven selector: a fresh press of the change axis steps forward on +1 or back on -1.
 * ValueChange plays the switch sound and shows the raw or translated value. It then raises
 * OnValueChange, so listeners see the label already updated.
 */
using UnityEngine;
using UnityEngine.UI;
using Invector;
using UnityEngine.Events;
public class MenuPadSelectorSettings : MenuPadSelector
{
    public UnityEvent OnValueChange;


    private void Update()
    {
        if (changeValue.GetAxisButtonDown(1))
        {
            NextValue();
        }
        else if (changeValue.GetAxisButtonDown(-1))
        {
            PrevValue();
        }
    }

    public override void ValueChange()
    {
        menuPadSoundController.SwitchSelector();
        if(needLocalization == false)
        {
            valueUI.text = values[curValueIndex];
        }
        else
        {
            valueUI.text = Lean.Localization.LeanLocalization.GetTranslationText(values[curValueIndex] );
        }
        OnValueChange.Invoke();
    }
}
