/*
 * Explosion volume that hits each AI enemy, trap and player at most once. Enemies are either blown
 * apart and credited to attakerName, or killed outright through onDead when needActivateRagdoll is
 * set. With needDestroyAll, living traps and the player also take 500 damage. The three lists
 * record what was already hit so no collider is processed twice.
 */
using Invector;
using Invector.CharacterController;
using System.Collections.Generic;
using UnityEngine;

public class ExplosionTrigger : MonoBehaviour
{
  public string attakerName = string.Empty;
  public bool needDestroyAll = false;
  public bool needActivateRagdoll = false;
  public bool needDestroyZombieBomber = false;
  List<v_AIController> zombie = new List<v_AIController>();
  List<HealthTrap> traps = new List<HealthTrap>();
  List<vThirdPersonController> thirdPersonController = new List<vThirdPersonController>();

	void OnTriggerEnter(Collider collider)
  {
    
    if (collider.GetComponent<v_AIController>() && zombie.Find(x => x == collider.GetComponent<v_AIController>()) == null)
    {
			if(collider.GetComponent<ZombieBomber>() && needDestroyZombieBomber)
				collider.GetComponent<ZombieBomber>().Attack();
			
      if(collider.GetComponent<v_AIController>().GetComponent<EnemyEffects>() && !needActivateRagdoll)
       {
        collider.GetComponent<v_AIController>().GetComponent<EnemyEffects>().EnemyExplosion(0f);
        collider.GetComponent<v_AIController>().SetScoreForEnemy(null, attakerName);
      }
			// With needActivateRagdoll, health is zeroed and onDead invoked directly, skipping the
			// explosion and score credit in the branch above.
			if(needActivateRagdoll)
			{
				collider.GetComponent<v_AIController>().currentHealth = 0f;
				collider.GetComponent<v_AIController>().onDead.Invoke(collider.GetComponent<v_AIController>().gameObject);
			}

      zombie.Add(collider.GetComponent<v_AIController>());
    }

    if (needDestroyAll)
    {
      if (collider.GetComponent<HealthTrap>() && traps.Find(x => x == collider.GetComponent<HealthTrap>()) == null)
      {
        // Only traps still alive take the damage; passing true lets it bypass HealthTrap's
        // damageDelay.
        if(collider.GetComponent<HealthTrap>().currentHealth > 0)
          collider.GetComponent<HealthTrap>().TakeDamage(500, true);
        traps.Add(collider.GetComponent<HealthTrap>());
      }

      if (collider.GetComponent<vThirdPersonController>() && thirdPersonController.Find(x => x == collider.GetComponent<vThirdPersonController>()) == null)
      {
        int damage = 500;
        Skill skill = SkillManager.instance.skills.Find(x => x.skillName == "RESISTANCE TO EXPLOSION");
        if (skill != null)
        {
          // Example: 500 minus Ceil(0.5 × 500) leaves 250 damage whenever a skill with that name
          // is in the SkillManager list.
          damage -= (int)Mathf.Ceil(0.5f * damage);
        }

        var dmg = new vDamage(damage);
        dmg.hitPosition = transform.position;
        dmg.reaction_id = 1;
        dmg.sender = transform;
        collider.GetComponent<vThirdPersonController>().TakeDamage(dmg, true);
        thirdPersonController.Add(collider.GetComponent<vThirdPersonController>());
      }
    }

		// The component removes itself after its first callback; Unity defers Destroy to the end
		// of the frame, so other trigger callbacks in the same physics step still run and rely on
		// the lists above.
		Destroy(this);
  }
  
}
