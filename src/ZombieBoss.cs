/*
 * MonoBehaviour whose Start and Update hooks are empty.
 */
using UnityEngine;

public class ZombieBoss : MonoBehaviour
{

    void Start()
    {

    }

    void Update()
    {

    }
}
