/*
 * A workbench menu entry that shows either a weapon card or a trap card, depending on whether
 * weaponUpgradeLevels has entries. Init looks up this title's saved level in UpgradeWeaponManager,
 * or falls back to the first configured level, and fills the current-value texts. It then swaps
 * the cached level for the next one, using it for the preview and price, and shows the apply
 * button only when the points cover that price. Apply is reached through the ApplyUpgrade button
 * that Init links to this item: it spends the points, stores the cached level under this title,
 * refreshes every WeaponUpgrade, plays a sound and runs Init again. Init copies itemName, which
 * Localizate fills from Start, so the right-hand title stays empty if Init runs first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Xml.Serialization;
using Lean.Localization;

public class WorkbenchMenuItem : MonoBehaviour
{
	[Space(10)]public string title = string.Empty;

	/// <summary>
	/// Filled only by Localizate; until then it is an empty string.
	/// </summary>
	private string itemName = string.Empty;
	public Text titleItemUI;
	public Text titleRightUI;
	/// <summary>
	/// When true, Localizate also writes the name into the shared right-hand title text.
	/// </summary>
	public bool firstLoadedItem;
	public ApplyUpgrade applyButton;

	private bool canApply;

	[Header ("Пушки Главное изображение")]
	public Image imageWeaponUI;
	public Sprite spriteWeapon;
	public GameObject weaponCurrentParamWindow;
	public GameObject weaponAvailableModWindow;

	[Header ("Поля Пушек Текущие")]
	public Text currentDamageWeaponValueUI;
	public Text currentFireRateWeaponValueUI;
	public Text currentAmmoWeaponValueUI;
	public Text currentStockWeaponValueUI;
	public Text currentUpgradeLevelsWeaponValueUI;
	public Text nextUpgradeLevelsWeaponValueUI;

	[Header ("Поля Пушек Прокачки")]
	public UpgradeValue upgradeDamageWeaponValueUI;
	public UpgradeValue upgradeFireRateWeaponValueUI;
	public UpgradeValue upgradeAmmoWeaponValueUI;
	public UpgradeValue upgradeStockWeaponValueUI;
	public Text upgradePriceWeaponValueUI;

	[Header ("Ловушки Главное изображение")]
	public Image imageTrap;
	public Sprite spriteTrap;
	public GameObject trapCurrentParamWindow;
	public GameObject trapAvailableModWindow;

	[Header ("Ловушек Поля Текущие")]
	public Text currentDurabilityTrapValueUI;
	public Text currentDamageTrapValueUI;
	public Text currentUpgradeLevelTrapValueUI;
	public Text nextUpgradeLevelTrapValueUI;

	[Header ("Ловушек Поля Прокачки")]
	public UpgradeValue upgradeDurabilityTrapValueUI;
	public UpgradeValue upgradeDamageTrapValueUI;
	public Text upgradePriceTrapValueUI;

	[Header ("Примечание")]
	public string noteTitle;
	public string noteDescription;
	public CraftMenuNote noteUI;

	/// <summary>
	/// Price of the level previewed by the last Init; Apply deducts exactly this amount.
	/// </summary>
	private int upgradePointsPrice;

    /// <summary>
    /// After Init this holds the next level (or the last one when maxed), not the current one. It
    /// stays null unless Init took the weapon branch, and Apply uses that to choose between the
    /// weapon and trap paths.
    /// </summary>
    private WeaponUpgradeLevel weaponUpgradeLevel;
    private TrapUpgradeLevel trapUpgradeLevel;
    /// <summary>
    /// Indexed by upgrade level number; a non-empty list turns this item into a weapon card, and
    /// entry 0 is the fallback when nothing is saved.
    /// </summary>
    public List<WeaponUpgradeLevel> weaponUpgradeLevels = new List<WeaponUpgradeLevel>();
    public List<TrapUpgradeLevel> trapUpgradeLevels = new List<TrapUpgradeLevel>();

    /// <summary>
    /// Only ever set to true, so once maxed the apply button stays hidden for this object's
    /// lifetime.
    /// </summary>
    private bool fullyUpgraded = false;

	void Start ()
	{
		Localizate ();
	}
	void OnEnable(){ }

	public void Init()
	{
		this.titleRightUI.text = this.itemName;
		this.applyButton.workbenchMenuItem = this;
		if(this.weaponUpgradeLevels.Count > 0)
		{
			this.weaponCurrentParamWindow.SetActive (true);
			this.weaponAvailableModWindow.SetActive (true);
			this.trapCurrentParamWindow.SetActive (false);
			this.trapAvailableModWindow.SetActive (false);
			this.imageWeaponUI.gameObject.SetActive (true);
			this.imageWeaponUI.overrideSprite = this.spriteWeapon;
			this.imageTrap.gameObject.SetActive (false);
			this.noteUI.gameObject.SetActive (false);
            // Find returns null when no level is saved for this title, and the item then starts
            // from configured level 0.
            weaponUpgradeLevel = UpgradeWeaponManager.instance.weaponUpgrade.Find (x => x.title == this.title);
            if (weaponUpgradeLevel == null)
            {
                weaponUpgradeLevel = weaponUpgradeLevels[0];
            }
            this.currentDamageWeaponValueUI.text = weaponUpgradeLevel.damage.ToString();
			// A zero stat is shown as "-" rather than "0".
			if (this.weaponUpgradeLevel.fireRate == 0) {
				this.currentFireRateWeaponValueUI.text = "-";
			} else {
				this.currentFireRateWeaponValueUI.text = this.weaponUpgradeLevel.fireRate.ToString ();
			}
			if (this.weaponUpgradeLevel.magazinCapacity == 0) {
				this.currentAmmoWeaponValueUI.text = "-";
			} else {
				this.currentAmmoWeaponValueUI.text = this.weaponUpgradeLevel.magazinCapacity.ToString ();
			}
			if (this.weaponUpgradeLevel.bulletStock == 0 ) {
				this.currentStockWeaponValueUI.text = "-";
			} else {
				this.currentStockWeaponValueUI.text = this.weaponUpgradeLevel.bulletStock.ToString ();
			}
			this.currentUpgradeLevelsWeaponValueUI.text = this.weaponUpgradeLevel.currentUpgradeLevel.ToString ();
			// The top level number is Count minus 1 because level 0 is the base: four entries give
			// a maximum of 3.
			this.nextUpgradeLevelsWeaponValueUI.text = (this.weaponUpgradeLevels.Count - 1).ToString ();

			int nextUpgradeLevelNumber = this.weaponUpgradeLevel.currentUpgradeLevel;

			// For example, with four entries, current level 1 previews level 2. Current level 3
			// keeps the index at 3, marks the item fully upgraded, hides the mod window and
			// reports the title to SteamAchievements.
			if (nextUpgradeLevelNumber < this.weaponUpgradeLevels.Count - 1) {
				nextUpgradeLevelNumber++;
				this.weaponAvailableModWindow.SetActive(true);
			} else {
				fullyUpgraded = true;
				this.weaponAvailableModWindow.SetActive(false);
				SteamAchievements.UpgradeWeapon(title);
			}
			// From here the field holds the previewed level, which is what Apply later saves.
			this.weaponUpgradeLevel = this.weaponUpgradeLevels[nextUpgradeLevelNumber];

			// Every horizontal layout in the scene is rebuilt now, so the text changes resize
			// their rows before the preview values are set.
			HorizontalLayoutGroup[] layouts = Object.FindObjectsOfType<HorizontalLayoutGroup>();
			foreach(HorizontalLayoutGroup layout in layouts)
			{
				LayoutRebuilder.ForceRebuildLayoutImmediate(layout.GetComponent<RectTransform>());
			}
			// A stat appears in the preview only when it differs from the level below; for
			// example, damage 10 at both levels shows an empty value.
			if(this.weaponUpgradeLevel.damage == this.weaponUpgradeLevels[nextUpgradeLevelNumber - 1].damage)
			{
				this.upgradeDamageWeaponValueUI.SetEmptyValue();
			}
			else
			{
				this.upgradeDamageWeaponValueUI.SetValue(this.weaponUpgradeLevel.damage.ToString());
			}
			LayoutRebuilder.ForceRebuildLayoutImmediate(this.upgradeDamageWeaponValueUI.GetComponent<RectTransform>());

			if(this.weaponUpgradeLevel.fireRate == this.weaponUpgradeLevels[nextUpgradeLevelNumber - 1].fireRate)
			{
				this.upgradeFireRateWeaponValueUI.SetEmptyValue();
			}
			else
			{
				this.upgradeFireRateWeaponValueUI.SetValue(this.weaponUpgradeLevel.fireRate.ToString());
			}
			LayoutRebuilder.ForceRebuildLayoutImmediate(this.upgradeFireRateWeaponValueUI.GetComponent<RectTransform>());

			if(this.weaponUpgradeLevel.magazinCapacity == this.weaponUpgradeLevels[nextUpgradeLevelNumber - 1].magazinCapacity)
			{
				this.upgradeAmmoWeaponValueUI.SetEmptyValue();
			}
			else
			{
				this.upgradeAmmoWeaponValueUI.SetValue(this.weaponUpgradeLevel.magazinCapacity.ToString());
			}
			LayoutRebuilder.ForceRebuildLayoutImmediate(this.upgradeAmmoWeaponValueUI.GetComponent<RectTransform>());

			if(this.weaponUpgradeLevel.bulletStock == this.weaponUpgradeLevels[nextUpgradeLevelNumber - 1].bulletStock)
			{
				this.upgradeStockWeaponValueUI.SetEmptyValue();
			}
			else
			{
				this.upgradeStockWeaponValueUI.SetValue(this.weaponUpgradeLevel.bulletStock.ToString());
			}
			LayoutRebuilder.ForceRebuildLayoutImmediate(this.upgradeStockWeaponValueUI.GetComponent<RectTransform>());

			this.upgradePriceWeaponValueUI.text = this.weaponUpgradeLevel.upgradePointsPrice.ToString();
            // Kept for the button check below and for Apply.
            upgradePointsPrice = this.weaponUpgradeLevel.upgradePointsPrice;
        }
		else
		{
			this.weaponCurrentParamWindow.SetActive (false);
			this.weaponAvailableModWindow.SetActive (false);
			this.trapCurrentParamWindow.SetActive (true);
			this.trapAvailableModWindow.SetActive (true);
			this.imageTrap.gameObject.SetActive (true);
			this.imageTrap.overrideSprite = this.spriteTrap;
			this.imageWeaponUI.gameObject.SetActive (false);
			this.noteUI.gameObject.SetActive (true);
			this.noteUI.SetNote (this.noteTitle, this.noteDescription);
            // Same lookup as for weapons, against the manager's trap list, with level 0 as the
            // fallback.
            trapUpgradeLevel = UpgradeWeaponManager.instance.trapUpgrade.Find (x => x.title == this.title);
            if (trapUpgradeLevel == null)
            {
                trapUpgradeLevel = trapUpgradeLevels[0];
            }
            this.currentDurabilityTrapValueUI.text = this.trapUpgradeLevel.durability.ToString ();
			this.currentDamageTrapValueUI.text = this.trapUpgradeLevel.damage.ToString ();
			LayoutRebuilder.ForceRebuildLayoutImmediate (this.currentDamageTrapValueUI.GetComponent<RectTransform> ());
			this.currentUpgradeLevelTrapValueUI.text = this.trapUpgradeLevel.currentUpgradeLevel.ToString ();
			this.nextUpgradeLevelTrapValueUI.text =  (this.trapUpgradeLevels.Count - 1).ToString ();
			LayoutRebuilder.ForceRebuildLayoutImmediate (this.nextUpgradeLevelTrapValueUI.GetComponent<RectTransform> ());

			int nextUpgradeLevelNumber = this.trapUpgradeLevel.currentUpgradeLevel;

			// Same next-level rule as the weapon branch, including the achievement call when
			// maxed.
			if (nextUpgradeLevelNumber < this.trapUpgradeLevels.Count -1) {
				nextUpgradeLevelNumber++;
				this.trapAvailableModWindow.SetActive (true);
			} else {
				fullyUpgraded = true;
				this.trapAvailableModWindow.SetActive (false);
				SteamAchievements.UpgradeWeapon(title);
			}
			this.trapUpgradeLevel = this.trapUpgradeLevels [nextUpgradeLevelNumber];
			// Durability is always previewed, and trap damage is hidden only when it is zero
			// rather than compared with the previous level.
			this.upgradeDurabilityTrapValueUI.SetValue (this.trapUpgradeLevel.durability.ToString ());
			LayoutRebuilder.ForceRebuildLayoutImmediate (this.upgradeDurabilityTrapValueUI.GetComponent<RectTransform> ());


			if(this.trapUpgradeLevel.damage == 0)
			{
				this.upgradeDamageTrapValueUI.SetEmptyValue();
			}
			else
			{
				this.upgradeDamageTrapValueUI.SetValue(this.trapUpgradeLevel.damage.ToString());
			}
			LayoutRebuilder.ForceRebuildLayoutImmediate(this.upgradeDamageTrapValueUI.GetComponent<RectTransform>());

			this.upgradePriceTrapValueUI.text = this.trapUpgradeLevel.upgradePointsPrice.ToString ();
            upgradePointsPrice = this.trapUpgradeLevel.upgradePointsPrice;
        }

		// The point total is compared as an int; with 5 points and a price of 5 the button is
		// shown unless the item is fully upgraded.
		if ((int)UpgradeWeaponManager.instance.upgradePoints >= this.upgradePointsPrice && !fullyUpgraded )
        {
			this.applyButton.gameObject.SetActive (true);
            this.canApply = true;
        }
        else
        {
            this.canApply = false;
            this.applyButton.gameObject.SetActive(false);
        }
	}

	//Улучшаем
	public void Apply()
	{
		// No balance check is made here; enough points are ensured only by Init showing the
		// button.
		UpgradeWeaponManager.instance.upgradePoints -= this.upgradePointsPrice;
        // A non-null cached weapon level means the last Init took the weapon branch.
        if (weaponUpgradeLevel != null)
        {
            // Removing any saved entry for this title before adding keeps one entry per title. The
            // title is stamped on the stored level so later Find calls match it.
            UpgradeWeaponManager.instance.weaponUpgrade.Remove(UpgradeWeaponManager.instance.weaponUpgrade.Find(x => x.title == this.title));
            this.weaponUpgradeLevel.title = this.title;
            UpgradeWeaponManager.instance.weaponUpgrade.Add(this.weaponUpgradeLevel);
            // Each WeaponUpgrade in the scene is told to reapply the stored levels.
            WeaponUpgrade[] upgrades = Object.FindObjectsOfType<WeaponUpgrade>();
            foreach (WeaponUpgrade weapon in upgrades)
            {
                weapon.Upgrade();
            }
            // Awards the stored level's survival points under the "scoreWorkbench" key.
            GameStatistics.instance.AddOtherSurvivalPoints (this.weaponUpgradeLevel.survivalPoints, "scoreWorkbench");
        }
        else
        {
            UpgradeWeaponManager.instance.trapUpgrade.Remove(UpgradeWeaponManager.instance.trapUpgrade.Find(x => x.title == this.title));
            this.trapUpgradeLevel.title = this.title;
            UpgradeWeaponManager.instance.trapUpgrade.Add(this.trapUpgradeLevel);
            GameStatistics.instance.AddOtherSurvivalPoints(this.trapUpgradeLevel.survivalPoints, "scoreWorkbench");
            // The trap path also refreshes WeaponUpgrade components.
            WeaponUpgrade[] upgrades = Object.FindObjectsOfType<WeaponUpgrade>();
            foreach (WeaponUpgrade upgrade in upgrades)
            {
                upgrade.Upgrade();
            }
        }
		// Needs an AudioSource on this same GameObject.
		GetComponent<AudioSource> ().Play ();
        // Rerunning Init reads the level just stored as the current one, so the preview moves up
        // one step and the button state is recomputed.
        Init ();
    }

    public void Localizate()
	{
		// The title is used as the translation key, and the result is uppercased for display.
		this.itemName = LeanLocalization.GetTranslationText (title).ToUpper ();
		titleItemUI.text = itemName;

		// Only the item marked first fills the shared right-hand title when the scene starts.
		if (firstLoadedItem) {
			titleRightUI.text = itemName;
		}
	}
	void Update(){}
}
