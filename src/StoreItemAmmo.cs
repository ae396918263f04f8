/*
 * A store entry that sells a fixed ammo pack for one weapon's ammo id. Buy adds the pack, charges
 * cash, refreshes the player's total ammo and logs score only while stock is below maxStock.
 * InitInfoWindow first raises maxStock from the upgrade level whose title matches. The check uses
 * the stock before adding, so with maxStock 100, 90 in stock and ammo 30, the stock becomes 120.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreItemAmmo : StoreItem
{
	public int ammoID; // is the same ID equal as in weaponsManager. Need for add ammo to current weapon
	public int maxStock;
	public int ammo;
	public Text stockValueUI;
	public Text maxStockUI;
	public Text ammoUI;
	public bool isMinigun;

	public int survivalPoints;

	public override void Buy()
	{
		audioSource.Stop ();
		if (CanBuy())
		{
			if (WeaponsManager.instance.GetAmmo (ammoID) < maxStock) 
			{
				WeaponsManager.instance.AddAmmo (ammoID, ammo);
				InitInfoWindow ();
				MessageManager.instance.ShowMessageAddAmmo (messagePrefab, ammo.ToString(), title);
				PlayerData.instance.cash -= price;

				audioSource.clip = buySound;
				audioSource.Play ();

				GameObject.FindGameObjectWithTag ("Player").GetComponent<vShooterManager> ().UpdateTotalAmmo (isMinigun);

				GameStatistics.instance.AddOtherSurvivalPoints (survivalPoints, "scoreShop");
				GameStatistics.instance.CashSpent = price;
			}
		}
		else
		{
			audioSource.clip = emptyCashSound;
			audioSource.Play ();
		}
	}

	public override void InitInfoWindow()
	{
		WeaponUpgradeLevel upgradeLvl = UpgradeWeaponManager.instance.weaponUpgrade.Find (x => x.title == title);
		if (upgradeLvl != null) 
		{
			maxStock = upgradeLvl.bulletStock;
		}

		titleUI.text = Lean.Localization.LeanLocalization.GetTranslationText(title).ToUpper() + " " + Lean.Localization.LeanLocalization.GetTranslationText("AMMO");
		priceUI.text = price.ToString ();
		maxStockUI.text = "/ " + maxStock.ToString();
		ammoUI.text = ammo.ToString ();
		stockValueUI.text = WeaponsManager.instance.GetAmmo (ammoID).ToString ();

	}
}
