/*
 * Points acid or electric enemies entering the trigger at the given target transform.
 */
using Invector;
using UnityEngine;

public class ShainsawTrapEnemyDetector : MonoBehaviour {
  public Transform target;

  void OnTriggerEnter(Collider collider)
  {
    if (collider.GetComponent<AcidEnemy>() || collider.GetComponent<ElectricEnemy>())
    {
      collider.GetComponent<v_AIController>().target = target;
    }
  }
}
