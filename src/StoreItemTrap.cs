/*
 * A store entry for a trap or building, keyed by its title in BuildingManager. Buy charges cash
 * and adds one building when the title is new or its total is under maxStock. It then refreshes
 * the window, flags the matching achievement and calls the combined achievement check.
 * InitInfoWindow shows 0 when BuildingManager has no entry for the title.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreItemTrap : StoreItem 
{
	public int maxStock;
	public int baseHealth;
	public Text maxStockUI;
	public Text currentStock;

	public int survivalPoints;

	public override void Buy()
	{
		if (CanBuy ()) 
		{
			if (BuildingManager.instance.GetTrapByName (title) != null) {
				// An existing title at or above maxStock adds nothing and plays no sound, but the
				// window and the achievement flags below still update.
				if (BuildingManager.instance.GetAllTrapAmount (title) < maxStock) {
					AddTrapToPlayer ();
					GameStatistics.instance.AddOtherSurvivalPoints (survivalPoints, "scoreShop");
					GameStatistics.instance.AddWeaponStatistics (title);
					GameStatistics.instance.CashSpent = price;
				}
			} else {
				AddTrapToPlayer ();
				GameStatistics.instance.AddOtherSurvivalPoints (survivalPoints, "scoreShop");
				GameStatistics.instance.AddWeaponStatistics (title);
				GameStatistics.instance.CashSpent = price;
			}
			InitInfoWindow ();

			// Titles are matched as exact strings, and any other title sets no flag.
			switch (title)
			{
				case "Deadly Spinner":
					SteamAchievements.buyDeadlySpinner = true;
				break;

				case "Turret":
					SteamAchievements.buyTurret = true;
				break;

				case "Flamethrower":
					SteamAchievements.buyFlamethrower = true;
				break;

				case "Barricade":
					SteamAchievements.buyBarricade = true;
				break;

				case "Zombie Grinder":
					SteamAchievements.buyZombieGrinder = true;
				break;
			}

			SteamAchievements.FULLCOMBAT_READINESS ();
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
		maxStockUI.text = "/ " + maxStock.ToString();
		if (BuildingManager.instance.GetTrapByName (title) != null) {
			currentStock.text = BuildingManager.instance.GetAllTrapAmount (title).ToString();
		} else {
			currentStock.text = "0";
		}
	}

	private void AddTrapToPlayer()
	{
		BuildingManager.instance.AddBuilding (title, baseHealth, maxStock);
		MessageManager.instance.ShowMessage (messagePrefab, "1", true, true, title);
		PlayerData.instance.cash -= price;
		audioSource.clip = buySound;
		audioSource.Play ();
	}
}
