/*
 * Removes this object's Rigidbody when DestroyFreezeShot is called, taking it out of physics
 * simulation.
 */
using UnityEngine;
using Invector.CharacterController;

public class FrostProjectile : MonoBehaviour {
	
	public void DestroyFreezeShot()
	{
		Destroy (GetComponent<Rigidbody> ());
	}

}
