/*
 * While the box collider is enabled, logs the entering collider's MeleeDamagedEnemyPart component.
 */
using UnityEngine;

public class MeleeHitBoxDecalActivator : MonoBehaviour
{
    public BoxCollider boxCollider;
    void OnTriggerEnter(Collider other)
    {
      if(boxCollider.enabled)
        print(other.GetComponent<MeleeDamagedEnemyPart>());
    }
}
