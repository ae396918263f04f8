/*
 * Serializable record of one weapon's survival score, kill count and amount; the constructor sets
 * every field except amount, which stays 0.
 */
using UnityEngine;

[System.Serializable]
public class WeaponStatistics
{
    public string nameWeapon = string.Empty;
    public int survivalScore;
    public int zombieKilled;
    public int amount;

    public WeaponStatistics(string _nameWeapon, int _survivalScore, int _zombieKilled)
    {
        nameWeapon = _nameWeapon;
        survivalScore = _survivalScore;
        zombieKilled = _zombieKilled;
    }
}
