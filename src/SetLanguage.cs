using UnityEngine;

/// <summary>
/// Picks Russian when the Steam UI language is Russian, English otherwise; nothing changes without
/// Steam.
/// </summary>
public class SetLanguage : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        if (!SteamManager.Initialized) { return; }
        if (Steamworks.SteamUtils.GetSteamUILanguage() == "russian")
        {
            Lean.Localization.LeanLocalization.CurrentLanguage = "Russian";
        }
        else
        {
            Lean.Localization.LeanLocalization.CurrentLanguage = "English";
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
