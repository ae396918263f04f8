/*
 * Sensitivity settings panel. InitSensitivityPanel loads the three sliders and the invert selector
 * from PlayerPrefs. OnDisable writes them back and, when a vThirdPersonCamera is in the scene, has
 * it reapply sensitivity and inversion. Changes are stored only on disable, not as the sliders
 * move.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Lean.Localization;

public class SensitivityPanel : MonoBehaviour
{
    public Text header;
    public Slider mouseSensitivitySlider;
    public Slider controllerSensitivitySlider;
    public Slider cameraSmoothingSlider;
    public MenuPadSelectorSettings invertSelector;
    /// <summary>
    /// Copied into the selector on each init; index 0 and 1 are the choices stored under Invert Y.
    /// </summary>
    public List<string> invertValue = new List<string>();
    public void InitSensitivityPanel()
    {
        InitMouseSensitivity();
        InitControllerSensitivity();
        InitcameraSmoothing();
        InitInvertSelector();
    }
    private void InitInvertSelector()
    {
        // Cleared first so repeated initialization doesn't append duplicates.
        invertSelector.values.Clear();
        foreach (var item in invertValue)
        {
            invertSelector.values.Add(item);

        }
        
        // Only stored values 0 and 1 change defaultValue; any other value keeps the selector's
        // existing default.
        switch (PlayerPrefs.GetInt("Invert Y", 0))
        {
            case 0:
                invertSelector.defaultValue = 0;
                break;
            case 1:
                invertSelector.defaultValue = 1;
                break;
        }

        invertSelector.Init();
        
    }
    private void InitMouseSensitivity()
    {

        // Defaults when no preference is stored: 50 for mouse, 30 for controller, 100 for
        // smoothing. Slider.value clamps to the slider's range.
        mouseSensitivitySlider.value = PlayerPrefs.GetFloat("Mouse Sensitivity",50);
        
    }
    private void InitControllerSensitivity()
    {

        controllerSensitivitySlider.value = PlayerPrefs.GetFloat("Controller Sensitivity",30f);

    }
    private void InitcameraSmoothing()
    {

        cameraSmoothingSlider.value = PlayerPrefs.GetFloat("Camera Smoothing",100f);

    }
    private void OnDisable()
    {
        PlayerPrefs.SetFloat("Mouse Sensitivity", mouseSensitivitySlider.value);
        PlayerPrefs.SetFloat("Controller Sensitivity", controllerSensitivitySlider.value);
        PlayerPrefs.SetFloat("Camera Smoothing", cameraSmoothingSlider.value);
        // Stores the selector index directly, the same value Invert Y is read back as.
        PlayerPrefs.SetInt("Invert Y", invertSelector.curValueIndex);

        if (FindObjectOfType<vThirdPersonCamera>())
        {
            FindObjectOfType<vThirdPersonCamera>().SetSensitivity();
            FindObjectOfType<vThirdPersonCamera>().InvertMouse();
        }
        
    }
}
