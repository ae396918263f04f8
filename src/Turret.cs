/*
 * Gun tower. Update holds a target found by an interval-limited overlap sphere and drops it when
 * dead or out of range. While a target is held, the turret turns toward it and fires once the
 * enemy is within 20 degrees of the turret's forward and attackInterval has passed. Firing replays
 * the muzzle flash, spawns the shot sound and calls the vShooterWeapon shoot effect.
 */
using Invector;
using UnityEngine;

public class Turret : IntervalClass
{
  public GameObject normalVersion;
  public GameObject transformVersion;
  public LayerMask characterMask;
  public GameObject towerTurret;
  public v_AIController target;
  public GameObject muzzleFlash;
  public float turnSpeed = 0.5f;
  public float detectionDistance = 2;
  public float attackInterval = 0.8f;
  public float getClosetTargetInterval = 0.3f;
  public Sound soundShot;

  void Update()
  {
    if (!target)
      GetClosestEnemy();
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
      GetClosestEnemy();
  }

  void GetClosestEnemy()
  {
    // Search and firing share the inherited TimeOfAttack timestamp, so after a shot a new search
    // waits getClosetTargetInterval from that shot.
    if (TimeSince(TimeOfAttack, getClosetTargetInterval))
    {
      TimeOfAttack = Time.time;
      Collider[] hitColliders = Physics.OverlapSphere(transform.position, detectionDistance, characterMask);
      foreach (var col in hitColliders)
      {
        if (col)
        {
          target = col.GetComponent<v_AIController>();
          return;
        }
      }
    }
  }

	void rotateToEnemy(v_AIController targetEnemy)
	{
		Vector3 direction = targetEnemy.transform.position - transform.position;
    Quaternion lookRotation = Quaternion.LookRotation(direction, Vector3.up);
    var rotation = Quaternion.Lerp(towerTurret.transform.rotation, lookRotation, turnSpeed * Time.deltaTime);
    // Only yaw is kept, so the turret turns flat regardless of the enemy's height.
    towerTurret.transform.rotation = Quaternion.Euler(0, rotation.eulerAngles.y, 0);

    if (isInFront(targetEnemy.transform, 20) && TimeSince(TimeOfAttack, attackInterval))
    {
      TimeOfAttack = Time.time;
      Attack(DirectionTo(targetEnemy.transform.position));
    }
  }

  bool isInFront(Transform target, float angle)
  {
    var direction = target.position - towerTurret.transform.position;
    float angleToTarget = Vector3.Angle(towerTurret.transform.forward, direction);
    if (Mathf.Abs(angleToTarget) < angle)
    {
      return true;
    }
    return false;
  }

  public Vector3 DirectionTo(Vector3 position)
  {
    return (position - transform.position).normalized;
  }

  public void Attack(Vector3 attackDirection)
  {
    // Switching the flash off then on makes its OnEnable behaviour run again on every shot.
    muzzleFlash.SetActive(false);
    muzzleFlash.SetActive(true);
    soundShot.Spawn(transform.position);
		GetComponent<vShooterWeapon>().ShootEffect(null);
  }
}
