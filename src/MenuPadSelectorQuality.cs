/*
 * Quality selector: each step also calls graphicSettings.GraphicSettingsChanged.
 */
using UnityEngine;
using UnityEngine.UI;
using Lean.Localization;


public class MenuPadSelectorQuality : MenuPadSelectorGraphics
{




    void Update()
    {
        // Same mapping as the base: +1 steps to a lower index and -1 to a higher one, and the
        // settings are notified after the index moves.
        if (changeValue.GetAxisButtonDown(1))
        {
            NextQualityLevel();
        }
        else if (changeValue.GetAxisButtonDown(-1))
        {
            PrevQualityLevel();
        }
    }
    public void NextQualityLevel()
    {
       
        NextValue();
        graphicSettings.GraphicSettingsChanged();
    }
    public void PrevQualityLevel()
    {

        
        PrevValue();
        graphicSettings.GraphicSettingsChanged();
    }
}
