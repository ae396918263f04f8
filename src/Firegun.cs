/*
 * Flamethrower tower. Update finds a target through an interval-limited overlap sphere, drops it
 * when dead or out of range, and while one is held turns the turret and runs the flame, light and
 * looping sound. Separately, the Attack coroutine raycasts forward from the turret every 0.3
 * seconds and burns each AI enemy along the ray, whether or not a target is held.
 */
using Invector;
using Invector.CharacterController;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Firegun : IntervalClass
{
  v_AIController target;
  public LayerMask enemyLayers;
  public LayerMask colliderLayers;
  public GameObject towerTurret;
  public float turnSpeed = 0.5f;
  public float detectionDistance = 2;
  public float damage = 1000;
  public ParticleSystem fireEffect;
  public GameObject fireLight;
  public float getClosetTargetInterval = 0.3f;

  public AudioClip firegunAttackSoundStart;
  public AudioClip firegunAttackSoundLoop;
  public AudioSource audioSource;
  string state = string.Empty;

  void Start()
  {
    StartCoroutine(Attack());
    AttackSoundEnd();
  }

  void Update()
  {
    if (!target)
    {
      GetClosestEnemy();
    }
    else if (!target.isDead)
    {
      if (Vector3.Distance(transform.position, target.transform.position) > detectionDistance)
      {
        target = null;
        return;
      }
      rotateToEnemy(target);
    }
    else
    {
      GetClosestEnemy();
    }
  }

  void GetClosestEnemy()
  {
    AttackSoundEnd();
    fireLight.SetActive(false);
    fireEffect.Stop();
    // The search is gated by getClosetTargetInterval using the inherited TimeOfAttack timestamp.
    if (TimeSince(TimeOfAttack, getClosetTargetInterval))
    {
      TimeOfAttack = Time.time;
      Collider[] hitColliders = Physics.OverlapSphere(transform.position, detectionDistance, enemyLayers);
      foreach (var col in hitColliders)
      {
        if (col)
        {
          // The first collider returned is taken, not the nearest; if it lacks v_AIController,
          // target stays null and the search repeats after the next interval.
          target = col.GetComponent<v_AIController>();
          return;
        }
      }
    }
  }

  void rotateToEnemy(v_AIController targetEnemy)
  {
    AttackSoundLoop();
    fireLight.SetActive(true);
    fireEffect.Play();
    Vector3 direction = targetEnemy.transform.position - transform.position;
    Quaternion lookRotation = Quaternion.LookRotation(direction, Vector3.up);
    var rotation = Quaternion.Lerp(towerTurret.transform.rotation, lookRotation, turnSpeed * Time.deltaTime);
    // Only the yaw of the blended rotation is kept, so the turret turns flat even when the enemy
    // is higher or lower.
    towerTurret.transform.rotation = Quaternion.Euler(0, rotation.eulerAngles.y, 0);
  }

  IEnumerator Attack()
  {
    // The ray starts 1.5 units above the turret pivot; RaycastAll returns every hit, so several
    // enemies in a line burn at once.
    RaycastHit[] hits = Physics.RaycastAll(new Vector3(towerTurret.transform.position.x, towerTurret.transform.position.y + 1.5f, towerTurret.transform.position.z), towerTurret.transform.forward, detectionDistance, colliderLayers);
    foreach (var hit in hits)
    {
      if (!hit.transform.root.GetComponent<ElectricEnemy>())
      {
        foreach (var hitRendere in hit.transform.root.GetComponentsInChildren<SkinnedMeshRenderer>())
        {
          hitRendere.material.SetColor("_ColorMainEmission", Color.white);
        }
      }
      var enemy = hit.transform.root.GetComponent<v_AIController>();
      if (!enemy)
        continue;

      // damage is per second, so each 0.3 s tick takes 0.3 of it: 1000 gives 300 per tick.
      enemy.currentHealth -= damage * 0.3f;
      enemy.target = transform;

      // setScoreForKilledZombie stops the same kill from being credited again on later ticks.
      if (enemy.currentHealth <= 0 && !enemy.setScoreForKilledZombie)
      {
        enemy.SetScoreForEnemy(null, "Flamethrower");
        enemy.setScoreForKilledZombie = true;
      }
    }

    yield return new WaitForSeconds(0.3f);
    StartCoroutine(Attack());
  }

  void AttackSoundStart()
  {
    if (state == "EndAttack")
    {
      state = "AttackStart";
      audioSource.loop = false;
      audioSource.clip = firegunAttackSoundStart;
      audioSource.Play();
    }
    else
      return;
  }

  void AttackSoundLoop()
  {
    // The loop clip starts only after AttackSoundEnd has reset state, so calling this every frame
    // does not restart it.
    if (state == "EndAttack")
    {
      state = "AttackLoop";
      audioSource.loop = true;
      audioSource.clip = firegunAttackSoundLoop;
      audioSource.Play();
    }
    else
      return;
  }

  void AttackSoundEnd()
  {
    state = "EndAttack";
    audioSource.Stop();
  }
}
