/*
 * Static helpers that unlock Steam achievements through SteamUserStats, storing stats right after
 * each one is set. Callers pass running totals or names and the helpers map set values to
 * achievement IDs, while play on the level named Zombie Scene Infinite records nothing in the
 * methods that check it. The public static counters and buy flags are open for other code to set,
 * and FULLCOMBAT_READINESS reads the five buy flags.
 */
using UnityEngine;
using Steamworks;
using System.Collections.Generic;

public class SteamAchievements : MonoBehaviour {
    /// <summary>
    /// Static fields last for the process only; this class saves none of them.
    /// </summary>
    public static int ShotgunHeadshots = 0;
    public static int acidZombieKilled;
    public static int buildBarricades;
    public static int buildFlamethrower;
    public static int buildZombieGrinder;
    public static int buildDeadlySpinner;
    public static int M134KilledZombie = 0;
    /// <summary>
    /// All five buy flags must be true for FULLCOMBAT_READINESS.
    /// </summary>
    public static bool buyDeadlySpinner;
    public static bool buyTurret;
    public static bool buyFlamethrower;
    public static bool buyBarricade;
    public static bool buyZombieGrinder;
    private static Dictionary<string, int> asz;

    void Start() {

    }

    void Update() {

    }

    /// <summary>
    /// True on the infinite level, where the guarded methods return without recording.
    /// </summary>
    private static bool DenyRecordAchievement()
    {
        return LoadLevel.levelNameStatic == "Zombie Scene Infinite";
    }

    /// <summary>
    /// Only exact milestone counts unlock: 1, 100, 500, 1000 and 5000. A total that jumps from 99
    /// to 101 never equals 100, so each value has to be passed for a milestone to fire.
    /// </summary>
    public static void KillZombies(int count)
    {
        if (!SteamManager.Initialized || DenyRecordAchievement())
            return;
        switch (count) {
            case 1:
                SteamUserStats.SetAchievement("FIRST_BLOOD");
                SteamUserStats.StoreStats();
                break;
            case 100:
                SteamUserStats.SetAchievement("100_ZOMBIES");
                SteamUserStats.StoreStats();
                break;
            case 500:
                SteamUserStats.SetAchievement("500_ZOMBIES");
                SteamUserStats.StoreStats();
                break;
            case 1000:
                SteamUserStats.SetAchievement("1000_ZOMBIES");
                SteamUserStats.StoreStats();
                break;
            case 5000:
                SteamUserStats.SetAchievement("5000_ZOMBIES");
                SteamUserStats.StoreStats();
                break;
        };
    }

    /// <summary>
    /// count is a running total checked against 10,000, 25,000, 100,000 and 1,000,000.
    /// </summary>
    public static void CashSpent(int count)
    {
        if (!SteamManager.Initialized || DenyRecordAchievement())
            return;
        // Every tier the total has reached is set, so a total of 30000 sets "10_K" and "25_K".
        if (count >= 10000) {
            SteamUserStats.SetAchievement("10_K");
            SteamUserStats.StoreStats();
        }
        if (count >= 25000) {
            SteamUserStats.SetAchievement("25_K");
            SteamUserStats.StoreStats();
        }
        if (count >= 100000) {
            SteamUserStats.SetAchievement("100_K");
            SteamUserStats.StoreStats();
        }
        if (count >= 1000000) {
            SteamUserStats.SetAchievement("MILLIONAIRE");
            SteamUserStats.StoreStats();
        };
    }

    /// <summary>
    /// This method and the single-achievement ones after it check neither SteamManager.Initialized
    /// nor the infinite level; the caller decides when they apply.
    /// </summary>
    public static void LARGESCALE_GAME()
    {
        SteamUserStats.SetAchievement("LARGESCALE_GAME");
        SteamUserStats.StoreStats();
    }

    public static void SNIPER()
    {
        SteamUserStats.SetAchievement("SNIPER");
        SteamUserStats.StoreStats();
    }

    public static void BOMBERMAN()
    {
        SteamUserStats.SetAchievement("BOMBERMAN");
        SteamUserStats.StoreStats();
    }

    public static void MEGA_HEADSHOT()
    {
        SteamUserStats.SetAchievement("MEGA_HEADSHOT");
        SteamUserStats.StoreStats();
    }

    public static void EARTHING()
    {
        SteamUserStats.SetAchievement("EARTHING");
        SteamUserStats.StoreStats();
    }
    public static void ACIDWARS()
    {
        SteamUserStats.SetAchievement("ACID_WARS");
        SteamUserStats.StoreStats();
    }

    public static void I_LOVE_BARRICADES()
    {
        SteamUserStats.SetAchievement("I_LOVE_BARRICADES");
        SteamUserStats.StoreStats();
    }

    public static void PYROMANIAC()
    {
        SteamUserStats.SetAchievement("PYROMANIAC");
        SteamUserStats.StoreStats();
    }

    public static void ZOMBIE_GRINDER()
    {
        SteamUserStats.SetAchievement("ZOMBIE_GRINDER");
        SteamUserStats.StoreStats();
    }

    public static void DEADLY_SPINNER()
    {
        SteamUserStats.SetAchievement("DEADLY_SPINNER");
        SteamUserStats.StoreStats();
    }

    /// <summary>
    /// Names are matched exactly, case included, and any other name does nothing.
    /// </summary>
    public static void UpgradeSkill(string skillName)
    {
        if (!SteamManager.Initialized || DenyRecordAchievement())
            return;
        switch (skillName) {
            case "ARMOR":
                SteamUserStats.SetAchievement("ADD_ARMOR");
                SteamUserStats.StoreStats();
                break;
            case "RESISTANCE TO DAMAGE":
                SteamUserStats.SetAchievement("MAXIMUM_RESISTANCE");
                SteamUserStats.StoreStats();
                break;
            case "HEALTH REGENERATION":
                SteamUserStats.SetAchievement("MAXIMUM_REGENERATION");
                SteamUserStats.StoreStats();
                break;
            case "INVULNERABILITY":
                SteamUserStats.SetAchievement("MAXIMUM_INVULNERABILITY");
                SteamUserStats.StoreStats();
                break;
            case "HEALTH":
                SteamUserStats.SetAchievement("MAXIMUM_HEALTH");
                SteamUserStats.StoreStats();
                break;
        }
    }

    /// <summary>
    /// Exact matching again; names outside these cases set nothing.
    /// </summary>
    public static void UpgradeWeapon(string weaponName)
    {
        if (!SteamManager.Initialized || DenyRecordAchievement())
            return;
        switch (weaponName) {
            case "Machete":
                SteamUserStats.SetAchievement("MASTER_MASHETE");
                SteamUserStats.StoreStats();
                break;
            case "Colt M1911":
                SteamUserStats.SetAchievement("MASTER_COLTM1911");
                SteamUserStats.StoreStats();
                break;
            case "SMG":
                SteamUserStats.SetAchievement("MASTER_SMG");
                SteamUserStats.StoreStats();
                break;
            case "Shotgun":
                SteamUserStats.SetAchievement("MASTER_SHOTGUN");
                SteamUserStats.StoreStats();
                break;
            case "M134":
                SteamUserStats.SetAchievement("MASTER_M134");
                SteamUserStats.StoreStats();
                break;
            case "AK-12":
                SteamUserStats.SetAchievement("MASTER_AK12");
                SteamUserStats.StoreStats();
                break;
            case "RPG-7":
                SteamUserStats.SetAchievement("MASTER_RPG7");
                SteamUserStats.StoreStats();
                break;
            case "AWP":
                SteamUserStats.SetAchievement("MASTER_AWP");
                SteamUserStats.StoreStats();
                break;
            case "Barricade":
                SteamUserStats.SetAchievement("MASTER_BARRICADE");
                SteamUserStats.StoreStats();
                break;
            case "Turret":
                SteamUserStats.SetAchievement("MASTER_TURRET");
                SteamUserStats.StoreStats();
                break;
            case "Zombie Grinder":
                SteamUserStats.SetAchievement("MASTER_ZOMBIEGRINDER");
                SteamUserStats.StoreStats();
                break;
            case "Flamethrower":
                SteamUserStats.SetAchievement("MASTER_FLAMETHROWER");
                SteamUserStats.StoreStats();
                break;
            case "Deadly Spinner":
                SteamUserStats.SetAchievement("MASTER_DEADLYSPINNER");
                SteamUserStats.StoreStats();
                break;
        };
    }

    /// <summary>
    /// Skips the infinite level but, unlike the grouped methods, doesn't check whether Steam is
    /// initialised.
    /// </summary>
    public static void REPAIRMAN()
    {
        if (DenyRecordAchievement())
            return;
        SteamUserStats.SetAchievement("REPAIRMAN");
        SteamUserStats.StoreStats();
    }

    public static void SURVIVOR()
    {
        if (DenyRecordAchievement())
            return;
        SteamUserStats.SetAchievement("SURVIVOR");
        SteamUserStats.StoreStats();
    }

    /// <summary>
    /// Unlocks only when all five buy flags are set, so calling it after each purchase fires it on
    /// the purchase that completes the set.
    /// </summary>
    public static void FULLCOMBAT_READINESS()
    {
        if (DenyRecordAchievement())
            return;
        if (buyDeadlySpinner == true && buyTurret == true && buyFlamethrower == true && buyBarricade == true && buyZombieGrinder == true) {
            SteamUserStats.SetAchievement("FULLCOMBAT_READINESS");
            SteamUserStats.StoreStats();
        };
    }

    public static void RESEARCHER()
    {
        if (DenyRecordAchievement())
            return;
        SteamUserStats.SetAchievement("RESEARCHER");
        SteamUserStats.StoreStats();
    }
}
