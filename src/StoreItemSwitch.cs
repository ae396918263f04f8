/*
 * On trigger entry, or after a weapon purchase, enables the weapon offer if the weapon is
 * unbought; otherwise it swaps this object for the ammo offer.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreItemSwitch : MonoBehaviour {
	public GameObject buyAmmo;

	void OnTriggerEnter(Collider player) {
		ActivateBuyAmmo ();
	}

	void OnTriggerExit(Collider player) {
	}

	public void ActivateBuyAmmo()
	{
		if (!WeaponsManager.instance.GetWeapon(this.GetComponent<StoreItemWeapon> ().weaponID).bought) 
		{	
			GetComponent<StoreItemWeapon> ().enabled = true;
		} 
		else 
		{
			buyAmmo.SetActive (true);
			gameObject.SetActive (false);
		}
		this.enabled = false;
	}
}
