/*
 * Spinning trap that pins ragdolled enemies to itself: a limb entering the trigger either makes a
 * bomber attack, or explodes the enemy, ragdolls it and welds that limb to this object with a
 * FixedJoint. A coroutine removes joints whose connected body is gone every three seconds.
 */
using Invector;
using Invector.CharacterController;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Carousel : MonoBehaviour
{
  void Start()
  {
    StartCoroutine(CheckJoins());
  }

  void OnTriggerEnter(Collider other)
  {
    if (other.GetComponent<CharacterJoint>())
    {
		  if (other.transform.root.GetComponent<ZombieBomber>())
		  {
			  other.transform.root.GetComponent<ZombieBomber>().Attack();
		  } else if(other.transform.root.GetComponent<vRagdoll>())
      {
        other.transform.root.GetComponent<EnemyEffects>().EnemyExplosion(9f);
        other.transform.root.GetComponent<vRagdoll>().StabilizationTime = 10f;
        other.transform.root.GetComponent<vRagdoll>().ActivateRagdoll();
        // One joint is added for each entering limb collider, so a single enemy can end up held by
        // several joints here.
        FixedJoint fixedJoint = gameObject.AddComponent<FixedJoint>();
        fixedJoint.autoConfigureConnectedAnchor = true;
        fixedJoint.connectedBody = other.GetComponent<Rigidbody>();
        // Credits the kill to "Deadly Spinner" with a null sender, once for all its limbs.
        if (!other.transform.root.GetComponent<v_AIController>().setScoreForKilledZombie)
          other.transform.root.GetComponent<v_AIController>().SetScoreForEnemy(null, "Deadly Spinner");
      }
    }
  }

	IEnumerator CheckJoins()
	{
		yield return new WaitForSeconds(3);
		foreach (var fixedJoin in GetComponents<FixedJoint>())
		{
			if(!fixedJoin.connectedBody)
				Destroy(fixedJoin);
		}
		
		// The coroutine restarts itself instead of looping, so the check keeps running for the
		// object's lifetime.
		StartCoroutine(CheckJoins());
	}
}
