/*
 * Handles hits from this object's acid particle system. On each particle collision only the first
 * collision event's object is examined: a Player takes throttled damage, possibly halved, and
 * plays an acid sound, while any HealthTrap other than one named Deadly Spinner takes 12 damage.
 */
using UnityEngine;
using System.Collections.Generic;
using Invector.CharacterController;

public class AcidEnemyAttackController : MonoBehaviour {

	private List<ParticleCollisionEvent> collisionEvents;
	private float period = 0.1f; // sets the time inbetween each action.
	public int damage;
	private float nextActionTime = 0;

	// Use this for initialization
	void Start () {
		collisionEvents = new List<ParticleCollisionEvent> ();
	}

	void OnParticleCollision(GameObject other) {
		int numCollisionEvents = GetComponent<ParticleSystem> ().GetCollisionEvents (other, collisionEvents);
		// Player damage is applied at most once per period (0.1 s); the timer moves on even when
		// the hit object is not the player.
		if (Time.time > nextActionTime) {
			nextActionTime = Time.time + period;

			if (collisionEvents [0].colliderComponent.gameObject.tag == "Player") {

				int tempDamage = damage;

                // When a skill named RESISTANCE TO ACID is in the list, the cut is half rounded
                // up: damage 15 becomes 15 - ceil(7.5) = 7.
                Skill skill = SkillManager.instance.skills.Find(x => x.skillName == "RESISTANCE TO ACID");
                if (skill != null) 
                    tempDamage -= (int)Mathf.Ceil(0.5f * tempDamage);

                vDamage vdamage = new vDamage(tempDamage);
                vdamage.hitPosition = this.transform.position;
                vdamage.sender = this.transform;
                vdamage.reaction_id = 4;

                collisionEvents [0].colliderComponent.gameObject.GetComponent<vThirdPersonController>().TakeDamage(vdamage, true);
                collisionEvents [0].colliderComponent.gameObject.GetComponent<PlayerSounds> ().AcidDamage ();
                return;
			}
		} 
		// This runs on every collision that did not return from the Player branch, so HealthTrap
		// damage is not throttled.
		if (collisionEvents [0].colliderComponent.gameObject.GetComponent<HealthTrap> ()) {
			if (collisionEvents [0].colliderComponent.gameObject.GetComponent<HealthTrap> ().trapName != "Deadly Spinner")
				collisionEvents [0].colliderComponent.gameObject.GetComponent<HealthTrap> ().TakeDamage (12, false);
		}
	}
}
