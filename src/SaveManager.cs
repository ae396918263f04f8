/*
 * Saves one Steam user's game state to ObscuredPrefs and rebuilds it from there. Every key starts
 * with playerSteamName, so each Steam account has its own save. SavePlayerData first calls
 * DeleteSaves to remove the previous save. It then writes wave, cash, buildings, skills, upgrade
 * levels, weapons and ammo, placed traps and statistics, and stores arrays of building, skill and
 * trap names so their per-entry keys can be found again. LoadPlayerData runs from OnEnable only
 * when Steam is initialized and the _DataExists flag is set, and it pushes the stored values back
 * into the managers, the player object and newly instantiated traps.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using Newtonsoft.Json;
using Invector;

public class SaveManager : MonoBehaviour
{
    /// <summary>
    /// Filled by Start or by the instance getter. Start only assigns it while it is empty, so an
    /// instance stored earlier keeps the slot.
    /// </summary>
    private static SaveManager _instance;
    /// <summary>
    /// Prefix for every save key: "Player_" followed by the numeric Steam ID. For example, ID 123
    /// gives keys such as Player_123_cash.
    /// </summary>
    public string playerSteamName;
    WaveController waveController;
    /// <summary>
    /// Prefab table for LoadTrapsData. An entry is instantiated only when its trapName plus a
    /// trap's save index equals a saved trap name.
    /// </summary>
    public List<LoadTrapData> traps = new List<LoadTrapData>();
    public bool savedWeaponInit = false;

    void OnEnable()
    {
        // waveController and playerSteamName must both be set before LoadPlayerData, which reads
        // them. OnEnable runs before Start, so loading happens before _instance is assigned.
        waveController = FindObjectOfType<WaveController>();
        playerSteamName = "Player_" + Steamworks.SteamUser.GetSteamID().m_SteamID.ToString();
        LoadPlayerData();
    }

    void Start()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    public static SaveManager instance
    {
        get
        {
            // When none is stored, a new GameObject with a SaveManager is created. AddComponent
            // runs that component's OnEnable, so creating it also loads the save.
            if (_instance == null && !_instance)
            {
                GameObject obj = new GameObject { name = "SaveManager" };
                _instance = obj.AddComponent<SaveManager>();
            }
            return _instance;
        }
    }

    public void SavePlayerData()
    {
        // Without Steam, nothing is written and the previous save is left as it was.
        if (!SteamManager.Initialized)
        {
            return;
        }

        // The Player-tagged object must carry vAmmoManager and vShooterManager; DeleteSaves looks
        // the same object up.
        GameObject p = GameObject.FindGameObjectWithTag("Player");

        // Clearing first reads the previous save's name arrays, so keys of buildings, skills and
        // traps that no longer exist are removed. The _DataExists flag is then written again on
        // the next line.
        DeleteSaves();

        // Controller
        ObscuredPrefs.SetInt(playerSteamName + "_DataExists", 1);
        ObscuredPrefs.SetInt(playerSteamName + "_currentWave", waveController.currentWave);

        // Player
        ObscuredPrefs.SetInt(playerSteamName + "_cash", PlayerData.instance.cash);

        // Name buildings
        List<string> listNameBuildings = new List<string>();

        // Save Buildings
        BuildingManager buildingManager = FindObjectOfType<BuildingManager>();
        // Each building's values go under keys suffixed with its name. Two buildings with the same
        // name write to the same keys, so the later one's values remain while the name appears
        // twice in the list.
        foreach (Building building in buildingManager.buildings)
        {
            listNameBuildings.Add(building.name);
            ObscuredPrefs.SetString(playerSteamName + "_nameBuilding_" + building.name, building.name);
            ObscuredPrefs.SetInt(playerSteamName + "_amountBuilding_" + building.name, (int)building.amount);
            ObscuredPrefs.SetInt(playerSteamName + "_maxStockBuilding_" + building.name, (int)building.maxStock);
            ObscuredPrefs.SetInt(playerSteamName + "_healthBuilding_" + building.name, (int)building.health);
        }
        // DeleteSaves and LoadPlayerData iterate this name array to rebuild the per-building keys.
        ObscuredPrefsX.SetStringArray(playerSteamName + "_buildings", listNameBuildings.ToArray());

        // Name skills
        List<string> listNameSkills = new List<string>();
        // Save Skills
        foreach (Skill skill in SkillManager.instance.skills)
        {
            // Skills follow the same pattern as buildings, keyed by skillName, with the names
            // collected for the _skills array.
            listNameSkills.Add(skill.skillName);
            ObscuredPrefs.SetString(playerSteamName + "_skillName_" + skill.skillName, skill.skillName);
            ObscuredPrefs.SetInt(playerSteamName + "_skillCurrentStage_" + skill.skillName, skill.currentStage);
            ObscuredPrefs.SetInt(playerSteamName + "_skillPercentUpgrade_" + skill.skillName, skill.percentUpgrade);

        }
        ObscuredPrefsX.SetStringArray(playerSteamName + "_skills", listNameSkills.ToArray());
        ObscuredPrefs.SetInt(playerSteamName + "_skillPoints", SkillManager.instance.skillPoints);

        // Upgrade
        ObscuredPrefs.SetInt(playerSteamName + "_upgradePoints", UpgradeWeaponManager.instance.upgradePoints);
        // Both upgrade lists are stored whole as JSON strings and deserialised back into lists on
        // load.
        ObscuredPrefs.SetString(playerSteamName + "_weaponUpgrade", JsonConvert.SerializeObject(UpgradeWeaponManager.instance.weaponUpgrade));
        ObscuredPrefs.SetString(playerSteamName + "_trapUpgrade", JsonConvert.SerializeObject(UpgradeWeaponManager.instance.trapUpgrade));

        // Weapons
        foreach (vAmmo ammo in p.GetComponent<vAmmoManager>().ammos)
        {
            // Only ammo of bought weapons gets its own count key. Find must return a WeaponData
            // for every ammo ID, otherwise reading bought throws a NullReferenceException.
            if (WeaponsManager.instance.weapons.Find(x => x.ammoId == ammo.ammoID).bought)
            {
                ObscuredPrefs.SetInt(playerSteamName + "_ammo_" + ammo.ammoID, WeaponsManager.instance.GetAmmo(ammo.ammoID));
            }
        }
        ObscuredPrefs.SetString(playerSteamName + "_ammos", JsonConvert.SerializeObject(p.GetComponent<vAmmoManager>().ammos));
        ObscuredPrefs.SetString(playerSteamName + "_weaponsData", JsonConvert.SerializeObject(WeaponsManager.instance.weapons));
        ObscuredPrefs.SetInt(playerSteamName + "_currentWeaponID", WeaponsManager.instance.currentWeaponID);
        // The equipped weapon's totals are saved only while rWeapon is set. Otherwise these keys
        // stay absent, because DeleteSaves removed them.
        if (p.GetComponent<vShooterManager>().rWeapon)
        {
            ObscuredPrefs.SetInt(playerSteamName + "_totalAmmo", p.GetComponent<vShooterManager>().totalAmmo);
            ObscuredPrefs.SetInt(playerSteamName + "_rWeaponAmmoCount", p.GetComponent<vShooterManager>().rWeapon.ammoCount);
        }

        // Traps
        SaveTrap(FindObjectsOfType<HealthTrap>());

        // Datas
        ObscuredPrefs.SetString(playerSteamName + "_weaponStatistics", JsonConvert.SerializeObject(GameStatistics.instance.weaponStatistics));
        ObscuredPrefs.SetInt(playerSteamName + "_scoreWorkbench", GameStatistics.instance.scoreWorkbench);
        ObscuredPrefs.SetInt(playerSteamName + "_scoreUpgradeSkills", GameStatistics.instance.scoreUpgradeSkills);
        ObscuredPrefs.SetInt(playerSteamName + "_scoreDrop", GameStatistics.instance.scoreDrop);
        ObscuredPrefs.SetInt(playerSteamName + "_scoreShop", GameStatistics.instance.scoreShop);
        ObscuredPrefs.SetInt(playerSteamName + "_scoreRepair", GameStatistics.instance.scoreRepair);
        ObscuredPrefs.SetInt(playerSteamName + "_scoreBuilding", GameStatistics.instance.scoreBuilding);
        ObscuredPrefs.SetInt(playerSteamName + "_cashSpent", GameStatistics.instance.cashSpent);
        ObscuredPrefs.SetInt(playerSteamName + "_wave", GameStatistics.instance.wave);
        ObscuredPrefs.SetInt(playerSteamName + "_zombieKilled", GameStatistics.instance.zombieKilled);
        ObscuredPrefs.SetInt(playerSteamName + "_scoreRepair", GameStatistics.instance.scoreRepair);
        ObscuredPrefs.SetInt(playerSteamName + "_totalScore", GameStatistics.instance.totalScore);
    }

    /// <summary>
    /// Appends the array index to each trapName to keep the keys unique; for example, two traps
    /// named Wall become Wall0 and Wall1. Position and rotation come from the transform root, so
    /// the whole placed object can be put back.
    /// </summary>
    void SaveTrap(HealthTrap[] traps)
    {
        List<string> listTrapNames = new List<string>();
        for (int i = 0; i < traps.Length; i++)
        {

            listTrapNames.Add(traps[i].trapName + i);
            ObscuredPrefsX.SetVector3(playerSteamName + "_position_" + traps[i].trapName + i, traps[i].transform.root.position);
            ObscuredPrefsX.SetQuaternion(playerSteamName + "_rotation_" + traps[i].trapName + i, traps[i].transform.root.rotation);
            ObscuredPrefs.SetFloat(playerSteamName + "_currentHealth_" + traps[i].trapName + i, traps[i].currentHealth);
            ObscuredPrefs.SetFloat(playerSteamName + "_maxHealth_" + traps[i].trapName + i, traps[i].maxHealth);
        }

        // The name list is written last; it drives both DeleteSaves and LoadTrapsData.
        ObscuredPrefsX.SetStringArray(playerSteamName + "_traps", listTrapNames.ToArray());

    }

    /// <summary>
    /// Reads each name array before deleting it, because the per-entry keys can only be found
    /// through those names. Removing _DataExists first makes LoadPlayerData treat the save as
    /// absent.
    /// </summary>
    public void DeleteSaves()
    {
        ObscuredPrefs.DeleteKey(playerSteamName + "_DataExists");
        // Delete Traps
        string[] arrayTrapNames = ObscuredPrefsX.GetStringArray(playerSteamName + "_traps");
        for (int i = 0; i < arrayTrapNames.Length; i++)
        {
            ObscuredPrefs.DeleteKey(playerSteamName + "_position_" + arrayTrapNames[i]);
            ObscuredPrefs.DeleteKey(playerSteamName + "_rotation_" + arrayTrapNames[i]);
            ObscuredPrefs.DeleteKey(playerSteamName + "_currentHealth_" + arrayTrapNames[i]);
            ObscuredPrefs.DeleteKey(playerSteamName + "_maxHealth_" + arrayTrapNames[i]);
        }
        ObscuredPrefs.DeleteKey(playerSteamName + "_traps");

        // Controller
        ObscuredPrefs.DeleteKey(playerSteamName + "_currentWave");

        // Player
        ObscuredPrefs.DeleteKey(playerSteamName + "_cash");

        // Statistics
        ObscuredPrefs.DeleteKey(playerSteamName + "_weaponStatistics");
        ObscuredPrefs.DeleteKey(playerSteamName + "_scoreWorkbench");
        ObscuredPrefs.DeleteKey(playerSteamName + "_scoreUpgradeSkills");
        ObscuredPrefs.DeleteKey(playerSteamName + "_scoreDrop");
        ObscuredPrefs.DeleteKey(playerSteamName + "_scoreShop");
        ObscuredPrefs.DeleteKey(playerSteamName + "_scoreRepair");
        ObscuredPrefs.DeleteKey(playerSteamName + "_scoreBuilding");
        ObscuredPrefs.DeleteKey(playerSteamName + "_cashSpent");
        ObscuredPrefs.DeleteKey(playerSteamName + "_wave");
        ObscuredPrefs.DeleteKey(playerSteamName + "_zombieKilled");
        ObscuredPrefs.DeleteKey(playerSteamName + "_scoreRepair");
        ObscuredPrefs.DeleteKey(playerSteamName + "_totalScore");

        // Upgrade
        ObscuredPrefs.DeleteKey(playerSteamName + "_upgradePoints");
        ObscuredPrefs.DeleteKey(playerSteamName + "_weaponUpgrade");
        ObscuredPrefs.DeleteKey(playerSteamName + "_trapUpgrade");

        // Weapons
        foreach (vAmmo ammo in GameObject.FindGameObjectWithTag("Player").GetComponent<vAmmoManager>().ammoListData.ammos)
        {
            // Count keys are removed for every ammo ID listed in ammoListData on the Player-tagged
            // object.
            ObscuredPrefs.DeleteKey(playerSteamName + "_ammo_" + ammo.ammoID);
        }
        ObscuredPrefs.DeleteKey(playerSteamName + "_weaponsData");
        ObscuredPrefs.DeleteKey(playerSteamName + "_currentWeaponID");
        ObscuredPrefs.DeleteKey(playerSteamName + "_totalAmmo");
        ObscuredPrefs.DeleteKey(playerSteamName + "_rWeaponAmmoCount");

        // Buildings
        string[] arrayBuildingNames = ObscuredPrefsX.GetStringArray(playerSteamName + "_buildings");
        foreach (string name in arrayBuildingNames)
        {
            ObscuredPrefs.DeleteKey(playerSteamName + "_nameBuilding_" + name);
            ObscuredPrefs.DeleteKey(playerSteamName + "_amountBuilding_" + name);
            ObscuredPrefs.DeleteKey(playerSteamName + "_maxStockBuilding_" + name);
            ObscuredPrefs.DeleteKey(playerSteamName + "_healthBuilding_" + name);
        }
        ObscuredPrefs.DeleteKey(playerSteamName + "_buildings");

        // Skills
        foreach (string skillName in ObscuredPrefsX.GetStringArray(playerSteamName + "_skills"))
        {
            ObscuredPrefs.DeleteKey(playerSteamName + "_skillName_" + skillName);
            ObscuredPrefs.DeleteKey(playerSteamName + "_skillCurrentStage_" + skillName);
            ObscuredPrefs.DeleteKey(playerSteamName + "_skillPercentUpgrade_" + skillName);

        }
        ObscuredPrefs.DeleteKey(playerSteamName + "_skills");
        ObscuredPrefs.DeleteKey(playerSteamName + "_skillPoints");
    }

    public void LoadPlayerData()
    {
        // A missing _DataExists key reads as 0, so a first run or a deleted save leaves every
        // manager at its own defaults.
        if (!SteamManager.Initialized || ObscuredPrefs.GetInt(playerSteamName + "_DataExists", 0) == 0)
        {
            return;
        }

        // This object must carry vAmmoManager, vItemManager and PlayerSkillUpgrade for the steps
        // below.
        GameObject player = GameObject.FindGameObjectWithTag("Player");

        // Controller
        waveController.currentWave = ObscuredPrefs.GetInt(playerSteamName + "_currentWave", 0);

        // Player
        PlayerData.instance.cash = ObscuredPrefs.GetInt(playerSteamName + "_cash", 0);

        // Datas
        GameStatistics.instance.weaponStatistics = JsonConvert.DeserializeObject<List<WeaponStatistics>>(ObscuredPrefs.GetString(playerSteamName + "_weaponStatistics"));
        GameStatistics.instance.scoreWorkbench = ObscuredPrefs.GetInt(playerSteamName + "_scoreWorkbench");
        GameStatistics.instance.scoreUpgradeSkills = ObscuredPrefs.GetInt(playerSteamName + "_scoreUpgradeSkills");
        GameStatistics.instance.scoreDrop = ObscuredPrefs.GetInt(playerSteamName + "_scoreDrop");
        GameStatistics.instance.scoreShop = ObscuredPrefs.GetInt(playerSteamName + "_scoreShop");
        GameStatistics.instance.scoreRepair = ObscuredPrefs.GetInt(playerSteamName + "_scoreRepair");
        GameStatistics.instance.scoreBuilding = ObscuredPrefs.GetInt(playerSteamName + "_scoreBuilding");
        GameStatistics.instance.cashSpent = ObscuredPrefs.GetInt(playerSteamName + "_cashSpent");
        GameStatistics.instance.wave = ObscuredPrefs.GetInt(playerSteamName + "_wave");
        GameStatistics.instance.zombieKilled = ObscuredPrefs.GetInt(playerSteamName + "_zombieKilled");
        GameStatistics.instance.scoreRepair = ObscuredPrefs.GetInt(playerSteamName + "_scoreRepair");
        GameStatistics.instance.totalScore = ObscuredPrefs.GetInt(playerSteamName + "_totalScore");

        // Upgrade
        UpgradeWeaponManager.instance.upgradePoints = ObscuredPrefs.GetInt(playerSteamName + "_upgradePoints");
        UpgradeWeaponManager.instance.weaponUpgrade = JsonConvert.DeserializeObject<List<WeaponUpgradeLevel>>(ObscuredPrefs.GetString(playerSteamName + "_weaponUpgrade"));
        UpgradeWeaponManager.instance.trapUpgrade = JsonConvert.DeserializeObject<List<TrapUpgradeLevel>>(ObscuredPrefs.GetString(playerSteamName + "_trapUpgrade"));

        // Traps
        LoadTrapsData();

        // Weapons
        WeaponsManager.instance.weapons = JsonConvert.DeserializeObject<List<WeaponData>>(ObscuredPrefs.GetString(playerSteamName + "_weaponsData"));
        WeaponsManager.instance.currentWeaponID = ObscuredPrefs.GetInt(playerSteamName + "_currentWeaponID");

        vAmmoManager ammoManager = player.GetComponent<vAmmoManager>();
        // The ammo list is initialised here before the saved counts are written into it. Ammo of
        // weapons that are not bought keeps whatever count InitAmmos gives it.
        ammoManager.InitAmmos();
        ammoManager.needInitAmmos = false;
        foreach (vAmmo ammo in ammoManager.ammos)
        {
            if (WeaponsManager.instance.weapons.Find(x => x.ammoId == ammo.ammoID).bought)
            {
                ammo.count = ObscuredPrefs.GetInt(playerSteamName + "_ammo_" + ammo.ammoID);

            }
        }

        foreach (Invector.ItemManager.ItemReference itemReference in player.GetComponent<Invector.ItemManager.vItemManager>().startItems)
        {
            // autoEquip ends up true only for start items whose id equals the restored
            // currentWeaponID. If none matches, no start item is auto-equipped.
            if(itemReference.id == WeaponsManager.instance.currentWeaponID)
            {
                itemReference.autoEquip = true;
            }
            else
            {
                itemReference.autoEquip = false;
            }
            // For start item id 26, every attribute is set to 0 once the WeaponData with weaponId
            // 26 is bought. Find must return an entry for that ID.
            if (itemReference.id == 26)
            {
                if(WeaponsManager.instance.weapons.Find(x => x.weaponId == 26).bought)
                {
                    foreach (Invector.ItemManager.vItemAttribute attribute in itemReference.attributes)
                    {
                        attribute.value = 0;
                    }
                }
            }
        }

        // Upgrade runs on every WeaponUpgrade after the weapons and upgrade levels are restored.
        // LoadTrapsData already ran the same loop earlier, before the weapon list was replaced.
        foreach (WeaponUpgrade weaponUpgrade in FindObjectsOfType<WeaponUpgrade>())
        {
            weaponUpgrade.Upgrade();
        }

        // Buildings
        BuildingManager buildingManager = FindObjectOfType<BuildingManager>();
        // Loaded buildings are appended to the existing list, which is not cleared first. The
        // constructor takes health before maxStock, unlike the order in which they were saved.
        foreach (string name in ObscuredPrefsX.GetStringArray(playerSteamName + "_buildings"))
        {
            buildingManager.buildings.Add(new Building(ObscuredPrefs.GetString(playerSteamName + "_nameBuilding_" + name), ObscuredPrefs.GetInt(playerSteamName + "_amountBuilding_" + name), ObscuredPrefs.GetInt(playerSteamName + "_healthBuilding_" + name), ObscuredPrefs.GetInt(playerSteamName + "_maxStockBuilding_" + name)));
        }

        // Skills
        foreach (string skillName in ObscuredPrefsX.GetStringArray(playerSteamName + "_skills"))
        {
            // Skills are likewise appended to SkillManager's list without clearing it or using
            // AddSkill.
            SkillManager.instance.skills.Add(new Skill(ObscuredPrefs.GetString(playerSteamName + "_skillName_" + skillName), ObscuredPrefs.GetInt(playerSteamName + "_skillCurrentStage_" + skillName), ObscuredPrefs.GetInt(playerSteamName + "_skillPercentUpgrade_" + skillName)));

            // This runs once per loaded skill, right after that skill is added, so three saved
            // skills trigger three calls.
            player.GetComponent<PlayerSkillUpgrade>().UpgradePlayer(); // Set player skill in load
        }
        SkillManager.instance.skillPoints = ObscuredPrefs.GetInt(playerSteamName + "_skillPoints");
    }

    /// <summary>
    /// Each saved name is matched to a prefab by appending the loop index to every LoadTrapData
    /// trapName; for example, at i = 1 the entry named Wall matches Wall1. With no match, Find
    /// returns null and reading prefab throws.
    /// </summary>
    private void LoadTrapsData()
    {
        string[] trapNames = ObscuredPrefsX.GetStringArray(playerSteamName + "_traps");

        for (int i = 0; i < trapNames.Length; i++)
        {
            GameObject trapGameObject = Instantiate(traps.Find(x => x.trapName + i == trapNames[i]).prefab);
            HealthTrap healthTrap;
            // The HealthTrap may sit on the prefab root or on one of its children.
            if (trapGameObject.GetComponent<HealthTrap>())
            {
                healthTrap = trapGameObject.GetComponent<HealthTrap>();
            }
            else
            {
                healthTrap = trapGameObject.GetComponentInChildren<HealthTrap>();
            }

            healthTrap.needInitHealthOnStart = false;
            healthTrap.maxHealth = ObscuredPrefs.GetFloat(playerSteamName + "_maxHealth_" + trapNames[i]);
            healthTrap.currentHealth = ObscuredPrefs.GetFloat(playerSteamName + "_currentHealth_" + trapNames[i]);
            // The saved position and rotation were taken from the trap's transform root and are
            // applied to the instantiated root object.
            trapGameObject.transform.position = ObscuredPrefsX.GetVector3(playerSteamName + "_position_" + trapNames[i]);
            trapGameObject.transform.rotation = ObscuredPrefsX.GetQuaternion(playerSteamName + "_rotation_" + trapNames[i]);
        }

        foreach (WeaponUpgrade weaponUpgrade in FindObjectsOfType<WeaponUpgrade>())
        {
            weaponUpgrade.Upgrade();
        }

    }
}
