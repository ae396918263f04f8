/*
 * Base for left and right value selectors driven by a pad axis. Init shows values[defaultValue]
 * and sets the current index. Axis +1 calls NextValue, which moves down with wraparound, and -1
 * calls PrevValue, which moves up. Both then call ValueChange, which subclasses implement to
 * update the label and react.
 */
using System.Collections.Generic;
using UnityEngine;
using Invector;
using UnityEngine.UI;

public abstract class MenuPadSelector : MonoBehaviour
{
    public GenericInput changeValue = new GenericInput("B", "Start", "Start");
    public MenuPadSoundController menuPadSoundController;
    public List<string> values = new List<string>();
    public bool needLocalization=true;
    public Text valueUI;
    /// <summary>
    /// Index into values; read by other code, such as SensitivityPanel, to store the chosen option.
    /// </summary>
    public int curValueIndex;
    public int defaultValue;
    public Color inactiveColor, activeColor;
    
    void Update()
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
    public void Init()
    {
        if (needLocalization)
        {
            // With needLocalization, entries in values are used as LeanLocalization phrase names,
            // not display text.
            valueUI.text = Lean.Localization.LeanLocalization.GetTranslationText(values[defaultValue]);
        }
        else valueUI.text = values[defaultValue];
        curValueIndex = defaultValue;
    }
    public void NextValue()
    {

        
        // Decrements with wraparound: with 3 values, stepping from 0 gives 2.
        if (curValueIndex > 0)
        {
            curValueIndex--;
        }
        else
        {
            curValueIndex = values.Count - 1;
        }
        ValueChange();
    }
    public void PrevValue()
    {
   


        // Increments with wraparound: with 3 values, stepping from 2 gives 0.
        if (curValueIndex < values.Count-1)
        {
            curValueIndex++;
        }
        else
        {
            curValueIndex = 0;
        }
        ValueChange();
    }
    public abstract void ValueChange();
}
