/*
 * Every frame, writes the UpgradeWeaponManager singleton's available upgrade points into a UI
 * text.
 */
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.UI;

public class UpgradePointsAvable : MonoBehaviour {
  public Text avablePoints;
  
	void Start ()
  {		
	}
	
	void Update ()
  {
    avablePoints.text = UpgradeWeaponManager.instance.upgradePoints.ToString();
	}
}
