// Stand-in for the camera-path asset (CPC_CameraPath): a camera path that is played (no effect here).
using UnityEngine;

public class CPC_CameraPath : MonoBehaviour
{
    public void PlayPath(float time)
    {
    }
}
