/*
 * Serialisable record of a weapon ID, its ammo ID and a bought flag, kept in a list that
 * SaveManager saves as JSON.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Invector;
using System;
using UnityEngine;

[Serializable]
public class WeaponData
{
    public int weaponId;
    public int ammoId;
    public bool bought;
    public WeaponData(int _weaponId, int _ammoId, bool _bought)
    {
        weaponId = _weaponId;
        ammoId = _ammoId;
        bought = _bought;
    }
}
