using Invector.CharacterController;
using UnityEngine;

/// <summary>
/// Applies the player's skills from SkillManager, each by its stage percent: HEALTH raises max
/// health, ARMOR gives armor as a share of base health, RESISTANCE TO DAMAGE lowers incoming damage
/// and HEALTH REGENERATION restores that share of max health every regenerationTime seconds.
/// Values are computed from the base ones, so calling it again is safe.
/// </summary>
public class PlayerSkillUpgrade : MonoBehaviour
{
    public float regenerationTime = 10f;
    vThirdPersonController controller;
    int damageResistance;
    int regeneration;

    void Awake()
    {
        controller = GetComponent<vThirdPersonController>();
        controller.onReceiveDamage.AddListener(damage => damage.damageValue -= damage.damageValue * damageResistance / 100);
    }

    void Update()
    {
        if (regeneration > 0 && !controller.isDead)
            controller.currentHealth = Mathf.Min(controller.maxHealth, controller.currentHealth + controller.maxHealth * regeneration / 100f * Time.deltaTime / regenerationTime);
    }

    public void UpgradePlayer()
    {
        vThirdPersonController player = GetComponent<vThirdPersonController>();
        player.maxHealth = player.baseMaxHealth * (100 + Percent("HEALTH")) / 100;
        Armor armor = GetComponent<Armor>();
        armor.maxArmor = player.baseMaxHealth * Percent("ARMOR") / 100;
        armor.RecoverArmor();
        damageResistance = Percent("RESISTANCE TO DAMAGE");
        regeneration = Percent("HEALTH REGENERATION");
    }

    int Percent(string skillName)
    {
        Skill skill = SkillManager.instance.skills.Find(x => x.skillName == skillName);
        return skill == null ? 0 : (int)skill.percentUpgrade;
    }
}
