/*
 * Keeps the player's skills and skill points. Skill is a serialisable record of a name, a stage
 * and an upgrade percentage held as an ObscuredInt. SkillManager holds the list as a singleton
 * that is created on demand, and AddSkill updates a same-named skill or appends a new one.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Skill
{
    public string skillName;
    public int currentStage;
    public ObscuredInt percentUpgrade = 0;
    public Skill(string _skillName, int _currentStage, int _percentUpgrade)
    {
        skillName = _skillName;
        currentStage = _currentStage;
        percentUpgrade = _percentUpgrade;
    }
}

public class SkillManager : MonoBehaviour
{
    private static SkillManager _instance;
    public ObscuredInt skillPoints = 100;
    public List<Skill> skills = new List<Skill>();

    void Start()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    public static SkillManager instance
    {
        get
        {
            // Created on demand when nothing is stored; Start keeps an instance that was stored
            // earlier.
            if (_instance == null && !_instance)
            {
                GameObject obj = new GameObject { name = "SkillManager" };
                _instance = obj.AddComponent<SkillManager>();
            }
            return _instance;
        }
    }

    public void AddSkill(string skillName, int currentStage, int percentUpgrade)
    {
        // Lookup is by exact skillName and updates the first match, so calls through this method
        // never add a second entry for a name already in the list.
        Skill skill = skills.Find(x => x.skillName == skillName);
        if(skill == null)
        {
            skills.Add(new Skill(skillName, currentStage, percentUpgrade));
        }
        else
        {
            skill.currentStage = currentStage;
            skill.percentUpgrade = percentUpgrade;
        }
    }
}
