/*
 * T toggles a screenshot view. The first press swaps mainCamera for screenShotCamera, calls the
 * inherited ActivatePause(true) and hides every fadeMenu group, and the next press undoes each of
 * these steps.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class PauseCamera : Pause {
    bool isPause = false;
    float baseTimeScale;
    Vector3 baseCameraRotation;
    Vector3 baseCameraPosition;
	public GameObject mainCamera;
	public GameObject screenShotCamera;
	public float reduceTime;
    public GameObject inventoryUI;
    public Canvas aimMenu;
    public List<CanvasGroup> fadeMenu = new List<CanvasGroup>();

    void Update ()
    {
        // The second test has to stay an else-if: this branch sets isPause to true, so a separate
        // if would undo the pause in the same frame.
        if(Input.GetKeyDown(KeyCode.T) && isPause == false)
        {
            isPause = true;
            mainCamera.SetActive(false);
            screenShotCamera.SetActive(true);
            ActivatePause(true);

            // Hide the menu
            foreach (CanvasGroup el in fadeMenu)
                {
                    // Only alpha changes here; the groups' interactable and raycast settings are
                    // left as they are.
                    el.alpha = 0;
                }

        }
        else if (Input.GetKeyDown(KeyCode.T) && isPause == true)
        {
            isPause = false;
            mainCamera.SetActive(true);
            screenShotCamera.SetActive(false);
            ActivatePause(false);

            // Set the menu fade
            foreach (CanvasGroup el in fadeMenu)
            {
                el.alpha = 1;
            }

        }

       
    }
}
