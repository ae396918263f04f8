/*
 * Holds a trigger-enter callback with an empty body, so entering colliders cause no effect.
 */
using Invector.CharacterController;
using UnityEngine;

public class Catapult : MonoBehaviour {

    

    void OnTriggerEnter(Collider other)
    {
    }
}
