/*
 * Plays menu sounds, each kind on its own AudioSource so different kinds can overlap. Highlight
 * and slider sounds are ignored while their source is still playing, which stops rapid repeats
 * from restarting them. Selector, open, close and activate sounds always restart.
 */
using UnityEngine;
using DG.Tweening;

public class MenuPadSoundController : MonoBehaviour
{
    public AudioSource audioSourceActivate;
    public AudioSource audioSourceOpen;
    public AudioSource audioSourceClose;
    public AudioSource audioSourceHighlight;
    public AudioSource audioSourceSelector;
    public AudioSource audioSourceSlider;

    public AudioClip highlightSound;
    public AudioClip activateSound;
    public AudioClip openSound;
    public AudioClip selectorSwitchSound;
    public AudioClip sliderSwitchSound;
    public AudioClip closeSound;

    /// <summary>
    /// When set, the first PlayActivateSound after start stays silent, and so does the first one
    /// after each PlayCloseSound. PlayCloseSound clears skipped to re-arm this.
    /// </summary>
    public bool skipFirstActivationSound;
    bool skipped;

    // Use this for initialization
    void Start()
    {

    }

    public void PlayActivateSound()
    {
        if(skipFirstActivationSound && skipped == false)
        {
            skipped = true;
            return;
        }

        audioSourceActivate.clip = activateSound;
        audioSourceActivate.Play();
    }

    public void PlayHighlightSound()
    {
        // A fast run of highlight changes therefore plays at most one sound per clip length.
        if (audioSourceHighlight.isPlaying) return;

        audioSourceHighlight.clip = highlightSound;
        audioSourceHighlight.Play();
    }

    public void PlayOpenMenuSound()
    {
        audioSourceOpen.clip = openSound;
        audioSourceOpen.Play();
    }

    public void SwitchSelector()
    {
        audioSourceSelector.clip = selectorSwitchSound;
        audioSourceSelector.Play();
    }

    public void SwitchSlider()
    {
        if (audioSourceSlider.isPlaying) return;
        audioSourceSlider.clip = sliderSwitchSound;
        audioSourceSlider.Play();
    }
    
    public void PlayCloseSound()
    {
        if (skipFirstActivationSound)
        {
            skipped = false;
        }
        audioSourceClose.clip = closeSound;
        audioSourceClose.Play();
    }
}
