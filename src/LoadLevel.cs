using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads a level by scene name and remembers it, so scripts can tell horde mode
/// ("Zombie Scene Infinite") from the wave mode.
/// </summary>
public class LoadLevel : MonoBehaviour
{
    public static string levelNameStatic;

    public void StartLoadLevel(string levelName)
    {
        levelNameStatic = levelName;
        SceneManager.LoadScene(levelName);
    }
}
