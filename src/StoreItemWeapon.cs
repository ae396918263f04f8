/*
 * A store entry that unlocks a weapon. Buy marks it bought in WeaponsManager, has StoreItemSwitch
 * swap in the ammo offer, charges cash, plays the buy sound and records statistics. Weapon ids 15
 * and 16 also trigger achievement calls. A failed CanBuy plays the empty-cash sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreItemWeapon : StoreItem 
{
	public int weaponID;	
	public int baseAmmo;
	public int maxAmmo;
	public Text baseAmmoUI;

	public int survivalPoints;

	public override void Buy()
	{
		audioSource.Stop ();
		if (CanBuy())
		{
			WeaponsManager.instance.GetWeapon (weaponID).bought = true;

			// This runs after bought is set, so the switch takes its bought branch and shows the
			// ammo offer.
			GetComponent<StoreItemSwitch> ().ActivateBuyAmmo ();
			MessageManager.instance.ShowMessage (messagePrefab, string.Empty, true, true, title);
			PlayerData.instance.cash -= price;

			audioSource.clip = buySound;
			audioSource.Play ();

			GameStatistics.instance.AddOtherSurvivalPoints (survivalPoints, "scoreShop");
			GameStatistics.instance.AddWeaponStatistics (title);
			GameStatistics.instance.CashSpent = price;

			switch (weaponID)
			{
				case 15: SteamAchievements.SNIPER ();
					break;
				case 16: SteamAchievements.BOMBERMAN ();
					break;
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
		titleUI.text = Lean.Localization.LeanLocalization.GetTranslationText(title).ToUpper();
		priceUI.text = price.ToString ();
		baseAmmoUI.text = baseAmmo.ToString ();

	}
}
