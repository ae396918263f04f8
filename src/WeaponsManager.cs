using System.Collections.Generic;
using UnityEngine;
using Invector;

/// <summary>
/// The weapons the player owns and the current one; SaveManager stores the list as JSON. Ammo
/// counts live in the player's vAmmoManager by ammo ID.
/// </summary>
public class WeaponsManager : MonoBehaviour
{
    private static WeaponsManager _instance;
    public List<WeaponData> weapons = new List<WeaponData>();
    public int currentWeaponID;

    void Start()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    public static WeaponsManager instance
    {
        get
        {
            if (_instance == null && !_instance)
            {
                GameObject obj = new GameObject { name = "WeaponsManager" };
                _instance = obj.AddComponent<WeaponsManager>();
            }
            return _instance;
        }
    }

    public WeaponData GetWeapon(int weaponId)
    {
        return weapons.Find(x => x.weaponId == weaponId);
    }

    public int GetAmmo(int ammoId)
    {
        return Ammo(ammoId).count;
    }

    public void AddAmmo(int ammoId, int count)
    {
        Ammo(ammoId).count += count;
    }

    vAmmo Ammo(int ammoId)
    {
        return GameObject.FindGameObjectWithTag("Player").GetComponent<vAmmoManager>().ammos.Find(x => x.ammoID == ammoId);
    }
}
