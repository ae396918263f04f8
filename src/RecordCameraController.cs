/*
 * V steps once through recordCameras, turning the current camera off and the next one on, then
 * calling PlayPath(40f) on its CPC_CameraPath.
 */
using UnityEngine;


public class RecordCameraController : MonoBehaviour {

    public GameObject[] recordCameras;
    int currentCamera = 0;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if(Input.GetKeyDown(KeyCode.V))
        {
            NextCamera();
        }

    }

    public void NextCamera()
    {
        // This stops at the last element. With three cameras, presses move from 0 to 1, then from
        // 1 to 2, and after that do nothing.
        if(currentCamera < recordCameras.Length - 1)
        {
            recordCameras[currentCamera].SetActive(false);
            currentCamera++;
            recordCameras[currentCamera].SetActive(true);
            recordCameras[currentCamera].GetComponent<CPC_CameraPath>().PlayPath(40f);
        }
    }


}
