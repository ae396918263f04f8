/*
 * Base for trap scripts, giving player damage and bomber detonation helpers that subclasses call
 * from their trigger callbacks.
 */
using Invector;
using Invector.CharacterController;
using UnityEngine;

public class MeleeTrap : MonoBehaviour {

  public int playerDamage = 50;


  public void PlayerDamage(Collider collider)
  {
    if (collider.GetComponent<vThirdPersonController>())
    {
      var dmg = new vDamage(playerDamage);
      dmg.hitPosition = transform.position;
      dmg.sender = transform;
      dmg.reaction_id = 1;
      collider.GetComponent<vThirdPersonController>().TakeDamage(dmg, true);

      // If this hit leaves the player at zero health or below, the RESEARCHER achievement is
      // unlocked.
      if (collider.GetComponent<vThirdPersonController>().currentHealth <= 0)
        SteamAchievements.RESEARCHER();
    }
  }

  public void BomberEnemyDamage(Collider collider)
  {
    if (collider.GetComponent<ZombieBomber>())
    {
      collider.GetComponent<ZombieBomber>().Attack();
    }
  }
}
