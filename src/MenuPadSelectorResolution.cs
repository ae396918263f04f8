/*
 * Resolution selector: each step also calls graphicSettings.GraphicSettingsChanged.
 */
using UnityEngine;
using UnityEngine.UI;
using Lean.Localization;


public class MenuPadSelectorResolution : MenuPadSelectorGraphics
{
   
   


    void Update()
    {
        // Axis +1 calls PrevResolution, which raises the index, the opposite of the quality
        // selector's mapping.
        if (changeValue.GetAxisButtonDown(1))
        {
            PrevResolution();
        }
        else if (changeValue.GetAxisButtonDown(-1))
        {
            NextResolution();
        }
    }




    public void NextResolution()
    {


        NextValue();
        graphicSettings.GraphicSettingsChanged();
    }
    public void PrevResolution()
    {


        PrevValue();
        graphicSettings.GraphicSettingsChanged();
    }
}
