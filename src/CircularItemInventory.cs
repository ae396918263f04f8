/*
 * A circular-menu slot for one weapon. Init marks the slot available and shows its ammo count only
 * when WeaponsManager reports the weapon as bought. ActivateButton equips the matching item
 * through the player's vItemManager and records it as the current weapon.
 */
using UnityEngine;
using Invector.ItemManager;
using UnityEngine.UI;

public class CircularItemInventory : CircularMenuItem
{
	public int weaponID;
	private vItemManager itemManager;

	public override void Init(CircularMenu _circularMenu)
	{
		if (!itemManager) {
			itemManager = GameObject.FindGameObjectWithTag ("Player").GetComponent<vItemManager> ();
		}

		// An unbought weapon gets the empty sprite, and disSelectAllItems and highlighting skip
		// unavailable slots, so that sprite stays in place.
		if (WeaponsManager.instance.GetWeapon (weaponID).bought) {
			if (amountUI) {
				amountUI.text = WeaponsManager.instance.GetAmmo (WeaponsManager.instance.GetWeapon (weaponID).ammoId).ToString ();
				amountUI.enabled = true;
			}
			isAvailable = true;
		} else {
			isAvailable = false;
			backgroundImage.overrideSprite = emptySprite;
			amountUI.enabled = false;
		}
		circularMenu = _circularMenu;
	}

	public override void ActivateButton(bool needCloseMenu = true)
	{
		if (isAvailable) {
			vInventory inventory = (vInventory)FindObjectOfType (typeof(vInventory));
			itemManager.EquipItemV2 (inventory.changeEquipmentControllers [0].equipArea, itemManager.GetItem (weaponID));
			if (needCloseMenu) {
				GameObject.FindGameObjectWithTag ("Player").GetComponent<OpenCircularMenu> ().CloseMenu ();
			}
			WeaponsManager.instance.currentWeaponID = weaponID;
		}
	}
}
