/*
 * Tracks damage to one detachable body part, whose health starts at a third of the root AI's
 * maxHealth. When DamagePart brings it to zero or below, the part is blown off unless deathByHit
 * is set: its colliders are disabled, an explosion sound is spawned, replacement objects are
 * spawned or enabled, and listed objects are hidden. It then awards score through the AI
 * controller, kills that controller and may trigger Steam achievements for legs or shotgun
 * headshots.
 */
using UnityEngine;

using System.Collections.Generic;
using Invector;
using Invector.CharacterController;



public class EnemyDetachedParts : MonoBehaviour
{

	public float healthPart;
	public List<Collider> partColliders = new List<Collider>();
	public List<GameObject> disabledGo = new List<GameObject>();
	public List<GameObject> spawnObjects = new List<GameObject>();
	public List<GameObject> spawnPoints = new List<GameObject>();
	public v_AIController aIController;
	public bool needActivate;
	public bool deathByHit;
	public Sound soundExplosionBodyPart;
	public bool isHead;
	public bool isLegs;
	public AudioSource audioSource;

	private bool scoreForHeadApply;
	[HideInInspector]
	public int handgunHit;

	// Use this for initialization
	void Start ()
	{
		healthPart = transform.root.GetComponent<v_AIController> ().maxHealth / 3f;
	}

	public void DamagePart(float damage, vDamage vdamage)
	{
		healthPart -= damage;
		if (healthPart <= 0f)
		{
			if (!deathByHit)
			{
				foreach (var item in partColliders) {
					item.enabled = false;
				}

				Instantiate (soundExplosionBodyPart.gameObject, transform.position, transform.rotation);
				if (isHead)
					audioSource.gameObject.SetActive (false);
				
				if (!needActivate)
				{
					// spawnPoints needs at least as many entries as spawnObjects, because each
					// object uses the point at its own index.
					for (int i = 0; i < spawnObjects.Count; i++) {
						Instantiate (spawnObjects[i], spawnPoints[i].transform.position, spawnPoints[i].transform.rotation);
					}
				}
				else
				{
					for (int i = 0; i < spawnObjects.Count; i++) {
						spawnObjects[i].SetActive(true);
					}
				}

				foreach (var item in disabledGo) {
					item.SetActive (false);
				}
			}

			if (isHead || deathByHit)
			{
				// For a head or deathByHit part, the first kill awards two scores (0 and then
				// 0.1), and scoreForHeadApply keeps the next check from adding the 0.1 again. If
				// another part already scored the kill, this part adds the 0.1 once.
				if (!aIController.setScoreForKilledZombie)
				{
					aIController.SetScoreForEnemy (vdamage, "", 0f, true);
					aIController.setScoreForKilledZombie = true;
					aIController.SetScoreForEnemy (vdamage, "", 0.1f, true);
					scoreForHeadApply = true;
				}

				if (!scoreForHeadApply)
				{
					aIController.SetScoreForEnemy (vdamage, "", 0.1f, true);
					scoreForHeadApply = true;
				}
					
			}
			else if (aIController)
			{
				transform.root.GetComponent<v_AIController> ().SetScoreForEnemy (vdamage, "", 0.05f, true);
				aIController.setScoreForKilledZombie = true;
			}

			if (aIController)
			{
				aIController.currentHealth = 0f;
				aIController.onDead.Invoke (aIController.gameObject);
			}
			else
			{
				transform.root.GetComponent<v_AIController> ().SetScoreForEnemy (vdamage, "", 0.05f, false);
			}

			if (isLegs)
				SteamAchievements.EARTHING ();

			if (isHead && vdamage != null)
				if (vdamage.sender.GetComponent<vShooterManager>() && vdamage.sender.GetComponent<vShooterManager>().rWeapon)
					if (vdamage.sender.GetComponent<vShooterManager>().rWeapon.nameWeapon == "Shotgun")
				{
					SteamAchievements.ShotgunHeadshots++;
					// The achievement fires only when the counter equals exactly 100.
					if (SteamAchievements.ShotgunHeadshots == 100)
						SteamAchievements.MEGA_HEADSHOT ();
				}

			
		}
	}


	
}
