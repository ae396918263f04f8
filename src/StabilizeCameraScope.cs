/*
 * Copies the main camera's world rotation onto this object every LateUpdate.
 */
using UnityEngine;

public class StabilizeCameraScope : MonoBehaviour {
	void Start () {
		
	}
		

	void LateUpdate () {

        transform.rotation = Camera.main.transform.transform.rotation;
	}
}
