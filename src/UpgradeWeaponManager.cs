/*
 * Holds the upgrade points, 100 by default, and the upgrade-level lists for weapons and traps,
 * exposed as a singleton that is created on demand.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using UnityEngine;

public class UpgradeWeaponManager : MonoBehaviour
{
    private static UpgradeWeaponManager _instance;
    public ObscuredInt upgradePoints = 100;
    public List<WeaponUpgradeLevel> weaponUpgrade = new List<WeaponUpgradeLevel>();
    public List<TrapUpgradeLevel> trapUpgrade = new List<TrapUpgradeLevel>();

    void Start()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    public static UpgradeWeaponManager instance
    {
        get
        {
            if (_instance == null && !_instance)
            {
                GameObject obj = new GameObject { name = "UpgradeWeaponManager" };
                _instance = obj.AddComponent<UpgradeWeaponManager>();
            }
            return _instance;
        }
    }

    public WeaponUpgradeLevel GetWeaponUpgrade(string weaponName)
    {
       // Returns the first level whose title equals weaponName exactly, or null when none matches.
       return weaponUpgrade.Find(x => x.title == weaponName);
    }
}
