/*
 * Exposes Application.Quit as a public method for UI events to call.
 */
using UnityEngine;

public class ExitFromGame : MonoBehaviour
{
    public void Exit()
    {
        Application.Quit();
    }
}
