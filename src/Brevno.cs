/*
 * On trigger entry, makes bomber enemies attack and damages the player through MeleeTrap.
 */
using Invector;
using UnityEngine;


public class Brevno : MeleeTrap
{
  void OnTriggerEnter(Collider collider)
	{
    if (collider.GetComponent<v_AIController>())
    {
			BomberEnemyDamage(collider);
    }

    PlayerDamage(collider);
  }
}
