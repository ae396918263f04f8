/*
 * Handles the shop's entry and exit triggers: the entry one turns off build mode, fades out and
 * deactivates the build menu and blocks new waves, and the exit one shows the build menu again and
 * allows waves. The exit trigger does nothing on its first player contact and acts from the second
 * onward.
 */
using UnityEngine;
using DG.Tweening;

public class ShopEntertrigger : MonoBehaviour {

	public bool enterToShop;
    private WaveController waveController;
    public float fadeTime;
    /// <summary>
    /// Set after the first contact with the exit trigger; nothing is restored on that first
    /// contact.
    /// </summary>
    private bool firstEnterShoop;
    public GameObject tutorialBuilding;

    void OnTriggerEnter(Collider other) {

        if (other.tag == "Player" && enterToShop) {

            // WaveController is looked up on first use and cached.
            if (!waveController)
                waveController = FindObjectOfType<WaveController>();
            waveController.buildMenu.GetComponent<BuildTraps>().BuildModOff();
            waveController.buildMenu.GetComponent<CanvasGroup>().DOFade(0f, fadeTime).OnComplete(FadeValue0);
            waveController.canStartNewWave = false;
        }
        else if (other.tag == "Player" && !enterToShop) {
            if (!waveController)
                waveController = FindObjectOfType<WaveController>();

            if (firstEnterShoop) { 
            waveController.gameObject.SetActive(true);
            waveController.buildMenu.gameObject.SetActive(true);
                // Any fade-out still running is killed first so its completion can't deactivate
                // the menu after it fades back in.
                waveController.buildMenu.GetComponent<CanvasGroup>().DOKill();
                waveController.buildMenu.GetComponent<CanvasGroup>().DOFade(1f, fadeTime).OnComplete(FadeValue1);

                waveController.canStartNewWave = true;

                if (tutorialBuilding)
                    tutorialBuilding.SetActive(true);
            }
            firstEnterShoop = true;
        }
    }

    void FadeValue1() {
    }

    /// <summary>
    /// Completion of the fade-out: deactivates the build menu once it is invisible.
    /// </summary>
    void FadeValue0() {
        waveController.buildMenu.gameObject.SetActive(false);
    }

}
