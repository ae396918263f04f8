/*
 * Keeps a stock count for each named building or trap in a list on a scene singleton. The counts
 * are ObscuredInt values from the Anti-Cheat Toolkit. AddBuilding and RemoveBuilding move a name's
 * count up or down, and the first add of a name creates its entry at 1. GetAllTrapAmount adds the
 * traps of that name already placed in the scene to the stock count.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class Building
{
    public string name = string.Empty;
    public ObscuredInt amount = 0;
    public ObscuredInt maxStock = 0;
    public ObscuredInt health = 0;
    public Building(string _name, int _amount, int _health, int _maxStock)
    {
        name = _name;
        amount = _amount;
        health = _health;
        maxStock = _maxStock;
    }
}

public class BuildingManager : MonoBehaviour
{
    #region Singleton

    static BuildingManager _instance;

    /// <summary>
    /// Returns the stored instance; when none is set on first use, it creates a GameObject named
    /// "BuildingManager" and adds this component to it. Start fills the field only while it is
    /// still empty.
    /// </summary>
    public static BuildingManager instance
    {
        get
        {
            if (_instance == null)
            {
                if (_instance == null && !_instance)
                {
                    var go = new GameObject();
                    go.name = "BuildingManager";
                    _instance = go.AddComponent<BuildingManager>();
                }
            }
            return _instance;
        }
    }
    #endregion
    public List<Building> buildings = new List<Building>();

    void Start()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    public Building GetTrapByName(string name)
    {
        return buildings.Find(x => x.name == name);
    }

    /// <summary>
    /// Adds one for each HealthTrap in the scene whose trapName matches, so 2 in stock plus 3
    /// placed gives 5.
    /// </summary>
    public int GetAllTrapAmount(string trapName)
    {
        int amount = buildings.Find(x => x.name == trapName).amount;

        HealthTrap[] allTarps = FindObjectsOfType<HealthTrap>();
        foreach (HealthTrap a in allTarps)
        {
            if (a.trapName == trapName)
            {
                amount++;
            }
        }
        return amount;
    }

    public void AddBuilding(string name, int baseHealth, int maxStock)
    {
        if (GetTrapByName(name) != null)
        {
            Building building = GetTrapByName(name);
            building.amount += 1;
        }
        else
        {
            buildings.Add(new Building(name, 1, baseHealth, maxStock));
        }
    }

    /// <summary>
    /// A count above 0 drops by one, and a count already at 0 removes the entry, so an entry at 1
    /// needs two calls to leave the list.
    /// </summary>
    public void RemoveBuilding(string name)
    {
        if (GetTrapByName(name) != null && GetTrapByName(name).amount > 0)
        {
            Building building = GetTrapByName(name);
            building.amount -= 1;
        }
        else
        {
            buildings.Remove(GetTrapByName(name));
        }
    }
}
