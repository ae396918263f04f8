/*
 * Moves forward 25 units per second. On its first trigger contact with a collider whose root has a
 * vRagdoll, it sets that ragdoll's StabilizationTime to 20, activates it, and joins itself to the
 * collider's Rigidbody.
 */
using UnityEngine;

public class KolBullet : MonoBehaviour 
{
	bool pinned;

	void OnTriggerEnter(Collider collision)
	{
		// After the first pin, later triggers are ignored, but Update keeps moving the object.
		if (pinned)
			return;
		if (!collision.gameObject.transform.root.GetComponent<Invector.CharacterController.vRagdoll>()) return;
		collision.gameObject.transform.root.GetComponent<Invector.CharacterController.vRagdoll>().StabilizationTime = 20;
		collision.gameObject.transform.root.GetComponent<Invector.CharacterController.vRagdoll>().ActivateRagdoll();
		gameObject.AddComponent<FixedJoint>();
		gameObject.GetComponent<FixedJoint>().autoConfigureConnectedAnchor = true;
		gameObject.AddComponent<FixedJoint>().connectedBody = collision.gameObject.GetComponent<Rigidbody>();
		pinned = true;
	}

	void Update () 
	{
		transform.position += transform.forward * 25 * Time.deltaTime;
	}
}
