/*
 * Activating slows game time to 0.0001 rather than zero and sets the pause flag on the
 * vShooterMeleeInput of the object tagged "Player". Deactivating restores a time scale of 1 and
 * clears that flag. The tagged object and its component must exist.
 */
using Invector;
using UnityEngine;
using UnityEngine.UI;

public class Pause : MonoBehaviour
{
    public void ActivatePause(bool _activatePause)
    {
        if (_activatePause)
        {
            Time.timeScale = 0.0001f;
            GameObject.FindGameObjectWithTag("Player").GetComponent<vShooterMeleeInput>().pause = true;
        }
        else
        {
            Time.timeScale = 1;
            GameObject.FindGameObjectWithTag("Player").GetComponent<vShooterMeleeInput>().pause = false;
        }
    }

    public static void ActivatePauseStatic(bool _activatePause)
    {
        Pause pause = new Pause();
        pause.ActivatePause(_activatePause);
    }
}
