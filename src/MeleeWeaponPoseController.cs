/*
 * Poses a weapon's equip point. With isSetMod on, Update copies the DefaultEquipPoint's live local
 * position and rotation into the serialized fields every frame; with it off, Start applies those
 * stored values to the equip point.
 */
using UnityEngine;

public class MeleeWeaponPoseController : MonoBehaviour
{
  public GameObject defaultEquipPoint;
  public Vector3 positionDefaultEquipPoint;
  public Quaternion rotationDefaultEquipPoint;
  public bool isSetMod;

  // Use this for initialization
  void Start()
  {
    defaultEquipPoint = transform.root.GetComponentInChildren<DefaultEquipPoint>().gameObject;
    if(!isSetMod)
    {
      defaultEquipPoint.transform.localPosition = positionDefaultEquipPoint;
      defaultEquipPoint.transform.localRotation = rotationDefaultEquipPoint;
    }
  }

  // Update is called once per frame
  void Update()
  {
    if(isSetMod)
    {
      positionDefaultEquipPoint = defaultEquipPoint.transform.localPosition;
      rotationDefaultEquipPoint = defaultEquipPoint.transform.localRotation;
    }
  }
}
