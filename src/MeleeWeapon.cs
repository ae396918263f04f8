/*
 * Weapon hit callbacks: one enables blood or acid blade decals depending on whether the struck
 * collider is tagged "Acid Body Part", the other asks a hit MeleeDamagedEnemyPart to show its cut
 * decal.
 */
using UnityEngine;

public class MeleeWeapon : MonoBehaviour
{

  public GameObject[] decalBladeBlood, decalBladeAcid;

  public void ActivateDecalBlade(vHitInfo hitInfo)
  {
    if(hitInfo.targetCollider.gameObject.tag != "Acid Body Part")
    foreach (var decal in decalBladeBlood)
    {
      decal.SetActive(true);
    }
    else
      foreach (var decal in decalBladeAcid)
      {
        decal.SetActive(true);
      }
  }

  public void ActivateMeleeDamagedDecal(vHitInfo hitInfo)
  {
    if(hitInfo.targetCollider.GetComponent<MeleeDamagedEnemyPart>())
      hitInfo.targetCollider.GetComponent<MeleeDamagedEnemyPart>().ActivateCutBodyDecal();
  }
}
