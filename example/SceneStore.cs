using System.Collections.Generic;
using Invector;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        static void Weapons()
        {
            var weapons = WeaponsManager.instance;
            weapons.weapons.Add(new WeaponData(1, 1, true));
            weapons.currentWeaponID = 1;
            var shooter = player.GetComponent<vShooterManager>();
            shooter.rWeapon = Obj("Handgun", player.transform).AddComponent<vShooterWeapon>();
            shooter.rWeapon.nameWeapon = "Handgun";
            shooter.rWeapon.ammoID = 1;
            shooter.rWeapon.clipSize = shooter.rWeapon.ammoCount = 12;
            shooter.rWeapon.minDamage = 20;
            shooter.rWeapon.maxDamage = 35;
            var ammo = player.GetComponent<vAmmoManager>();
            ammo.ammoListData = new vAmmoListData { ammos = new List<vAmmo> { new vAmmo { ammoID = 1, count = 60 } } };
        }

        static void Store()
        {
        }
    }
}
