using UnityEngine;

/// <summary>
/// Shows the cursor for menus, or hides and locks it for play.
/// </summary>
public class HideMouse : MonoBehaviour
{
    public void Show()
    {
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
    }

    public void Hide()
    {
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
    }
}
