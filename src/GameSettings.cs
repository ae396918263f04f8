/*
 * Fills the settings menu's sliders and selectors from the current language list, the SoundManager
 * volumes and stored PlayerPrefs when InitGameSettings is called. That call must come before the
 * selectors are used, because each Init method rebuilds their value lists. While enabled, Update
 * pushes both volume sliders into SoundManager every frame, and SetLanguage applies the chosen
 * language. OnDisable writes volumes, sensitivities and the invert choice back to PlayerPrefs,
 * then calls SetSensitivity and InvertMouse on a vThirdPersonCamera if one is found.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class GameSettings : MonoBehaviour
{
    public Slider musicSlider;
    public Slider soundSlider;
    public Slider mouseSensitivitySlider;
    public Slider controllerSensitivitySlider;
    public MenuPadSelectorSettings languageSelector;
    public MenuPadSelectorSettings invertSelector;
    /// <summary>
    /// Labels copied into the invert selector. Their list position is the number saved under
    /// "Invert Y", so entries 0 and 1 line up with the values read back in InitInvertSelector.
    /// </summary>
    public List<string> invertValue = new List<string>();

    public void InitGameSettings()
    {
        InitLanguage();
        InitMouseSensitivity();
        InitSoundVolum();
        InitMusicVolum();
        InitControllerSensitivity();
        InitInvertSelector();
    }

    // Update is called once per frame
    void Update()
    {
        // These are assigned every frame rather than on slider events, so volume changes are heard
        // while a slider is still moving.
        SetMusicVolum();
        SetSoundVolum();
    }

    void InitLanguage()
    {
        // The list is cleared first so repeated calls do not append the languages twice. If the
        // current language is not in the list, defaultValue keeps whatever it held before.
        languageSelector.values.Clear();
        for (int i = 0; i < Lean.Localization.LeanLocalization.CurrentLanguages.Count; i++)
        {
            languageSelector.values.Add(Lean.Localization.LeanLocalization.CurrentLanguages[i]);
            if(Lean.Localization.LeanLocalization.CurrentLanguage == Lean.Localization.LeanLocalization.CurrentLanguages[i])
            {
                languageSelector.defaultValue = i;
            }
        }
        languageSelector.Init();
    }

    public void SetMusicVolum()
    {
        SoundManager.instance.VolumeMusic = musicSlider.value;
    }

    public void SetSoundVolum()
    {
        SoundManager.instance.VolumeSounds = soundSlider.value;
    }

    public void SetLanguage()
    {
        Lean.Localization.LeanLocalization.CurrentLanguage = languageSelector.values[languageSelector.curValueIndex];
        languageSelector.valueUI.text = Lean.Localization.LeanLocalization.GetTranslationText(languageSelector.values[languageSelector.curValueIndex]);

        // Rebuilding every horizontal layout group lets row widths follow the new text lengths at
        // once, instead of waiting for the next layout pass.
        foreach(HorizontalLayoutGroup layautGroup in FindObjectsOfType<HorizontalLayoutGroup>())
        {
            LayoutRebuilder.ForceRebuildLayoutImmediate(layautGroup.GetComponent<RectTransform>());
        }
    }

    void InitSoundVolum()
    {
        soundSlider.value = SoundManager.instance.VolumeSounds * 100;
    }

    void InitMusicVolum()
    {

        musicSlider.value = SoundManager.instance.VolumeMusic * 100;
    }

    void InitMouseSensitivity()
    {
        mouseSensitivitySlider.value = PlayerPrefs.GetFloat("Mouse Sensitivity", 50);
    }

    void InitControllerSensitivity()
    {
        controllerSensitivitySlider.value = PlayerPrefs.GetFloat("Controller Sensitivity", 30);
    }

    void InitInvertSelector()
    {
        invertSelector.values.Clear();
        foreach (string str in invertValue)
        {
            invertSelector.values.Add(str);
        }

        // Only 0 and 1 are handled. Any other stored number leaves defaultValue as set in the
        // inspector.
        switch (PlayerPrefs.GetInt("Invert Y", 0))
        {
            case 0:
                {
                    invertSelector.defaultValue = 0;
                    break;
                }
            case 1:
                {
                    invertSelector.defaultValue = 1;
                    break;
                }
        }

        invertSelector.Init();
    }

    private void OnDisable()
    {
        PlayerPrefs.SetFloat("Volume Sounds", SoundManager.instance.VolumeSounds * 100);
        PlayerPrefs.SetFloat("Volume Music", SoundManager.instance.VolumeMusic * 100);
        PlayerPrefs.SetFloat("Mouse Sensitivity", mouseSensitivitySlider.value);
        PlayerPrefs.SetFloat("Controller Sensitivity", controllerSensitivitySlider.value);
        PlayerPrefs.SetInt("Invert Y", invertSelector.curValueIndex);
        if (FindObjectOfType<vThirdPersonCamera>())
        {
            FindObjectOfType<vThirdPersonCamera>().SetSensitivity();
            FindObjectOfType<vThirdPersonCamera>().InvertMouse();
        }
    }
}
