using Invector.CharacterController;
using UnityEngine;

/// <summary>
/// The player's armor: it takes incoming damage until it runs out. maxArmor comes from the ARMOR
/// skill (PlayerSkillUpgrade), so without it there is none to recover.
/// </summary>
public class Armor : MonoBehaviour
{
    public int currentArmor;
    public int maxArmor;

    // Registered in Start, after the listeners PlayerBonuses and PlayerSkillUpgrade add in Awake,
    // so the armor takes what is left after invulnerability and resistance.
    void Start()
    {
        GetComponent<vThirdPersonController>().onReceiveDamage.AddListener(Absorb);
    }

    void Absorb(vDamage damage)
    {
        int absorbed = Mathf.Min(damage.damageValue, currentArmor);
        currentArmor -= absorbed;
        damage.damageValue -= absorbed;
    }

    public void RecoverArmor()
    {
        currentArmor = maxArmor;
    }
}
