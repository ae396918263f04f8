/*
 * Reads three stored flags once at Start and applies them. Motion blur and antialiasing go to the
 * post-processing profile, and both default to on. Vertical sync goes to QualitySettings and
 * defaults to its current count.
 */
using UnityEngine;
using UnityEngine.PostProcessing;
public class GraphicManager : MonoBehaviour
{
    public PostProcessingBehaviour postProcessing;
    // Use this for initialization
    void Start()
    {
        InitGraphicManager();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void InitGraphicManager()
    {
        switch (PlayerPrefs.GetInt("MOTION BLUR", 1))
        {
            case 0:
                {
                    postProcessing.profile.motionBlur.enabled = false;
                    break;
                }
            case 1:
                {
                    postProcessing.profile.motionBlur.enabled = true;
                    break;
                }
        }

        switch (PlayerPrefs.GetInt("ANTI-ALIACING", 1))
        {
            case 0:
                {
                    postProcessing.profile.antialiasing.enabled = false;
                    break;
                }
            case 1:
                {
                    postProcessing.profile.antialiasing.enabled = true;
                    break;
                }
        }

        // With the current vSyncCount as the default, a missing key keeps the present setting. A
        // stored or current value other than 0 or 1, such as 2, matches no case and leaves vSync
        // unchanged.
        switch (PlayerPrefs.GetInt("VSYNC", QualitySettings.vSyncCount))
        {
            case 0:
                {
                    QualitySettings.vSyncCount = 0;
                    break;
                }
            case 1:
                {
                    QualitySettings.vSyncCount = 1;
                    break;
                }
        }
    }
}
