/*
 * Free-fly camera: while keypad Enter is held, mouse motion turns this object and W/S/A/D move it
 * along its own forward and right axes. X and Y keep the summed yaw and pitch between frames, and
 * speedLimitter makes each extra held key take a smaller step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraMove : MonoBehaviour {
    public float rSpeed = 3; //скорость поворота камеры
    public float mSpeed = 20;  //скорость передвижения камеры
    public float X;
    public float Y;
    private Vector3 lastPos;
	
    void OnEnable()
    {
        StartCoroutine(CameraMoveCort());
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// Restarts itself after each frame's end, so it runs once per frame. OnEnable starts the chain
    /// and OnDisable stops it.
    /// </summary>
    IEnumerator CameraMoveCort()
    {
        // This is reset on every run, so each held key adds one to the divisor. With the default
        // mSpeed of 20, W alone moves 0.2 units per frame, and W with D moves 0.2 forward and then
        // 0.1 right.
        int speedLimitter = 0;
        if (Input.GetKey(KeyCode.KeypadEnter))
        {
            X += Input.GetAxis("Mouse X") * rSpeed;
            Y += Input.GetAxis("Mouse Y") * rSpeed;
            // The rotation is rebuilt from the totals each time: yaw about world up first, then
            // pitch about the already-turned left axis.
            transform.localRotation = Quaternion.AngleAxis(X, Vector3.up);
            transform.localRotation *= Quaternion.AngleAxis(Y, Vector3.left);
            if (Input.GetKey(KeyCode.W))
            {
                speedLimitter++;
                transform.position += transform.forward * (mSpeed * 0.01f) / speedLimitter;
            }
            if (Input.GetKey(KeyCode.S))
            {
                speedLimitter++;
                transform.position += -transform.forward * (mSpeed * 0.01f) / speedLimitter;
            }
            if (Input.GetKey(KeyCode.A))
            {
                speedLimitter++;
                transform.position += -transform.right * (mSpeed * 0.01f) / speedLimitter;
            }
            if (Input.GetKey(KeyCode.D))
            {
                speedLimitter++;
                transform.position += transform.right * (mSpeed * 0.01f) / speedLimitter;
            }
        }
        yield return new WaitForEndOfFrame();
        StartCoroutine(CameraMoveCort());
    }
    
}
