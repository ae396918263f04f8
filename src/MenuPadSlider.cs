/*
 * Moves a UI slider by one step per 0.1 seconds of unscaled time while the change axis is held, so
 * it keeps working while game time is slowed. ChangeSliderValue updates the label and plays a
 * sound.
 */
using Invector;
using UnityEngine;
using UnityEngine.UI;

public class MenuPadSlider : MonoBehaviour
{
    public GenericInput changeValue = new GenericInput("B", "Start", "Start");
    public MenuPadSoundController menuPadSoundController;
    float nextActionTime = 0.0f;

    float period = 0.1f;

    public Slider slider;
    public Text sliderValue;

    bool firstSoundPlay = false;

    void OnEnable()
    {
        Init();
    }

    public void Init()
    {
        nextActionTime = Time.unscaledTime;
        sliderValue.text = slider.value.ToString();
    }

    void Update()
    {
        if (Time.unscaledTime > nextActionTime)
        {
            // Advancing by the period rather than resetting to now means that after a long frame
            // the steps catch up, one per frame.
            nextActionTime += period;
            if (changeValue.GetAxisButton(1))
            {
                    slider.value++;
            }
            else if (changeValue.GetAxisButton(-1))
            {
                    slider.value--;
            }
        }

    }

    public void ChangeSliderValue(float value)
    {
        // The first call is swallowed: it plays no sound and leaves the label unchanged.
        if (firstSoundPlay == false)
        {
            firstSoundPlay = true;
            return;
        }
        menuPadSoundController.SwitchSlider();
        sliderValue.text = value.ToString();
    }
}
