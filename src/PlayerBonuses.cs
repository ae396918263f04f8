using Invector.CharacterController;
using System.Collections;
using UnityEngine;

/// <summary>
/// Timed bonuses from pickups. Invulnerability lasts invulnerabilityTime seconds, longer by the
/// INVULNERABILITY skill's percent; picking it up again restarts it.
/// </summary>
public class PlayerBonuses : MonoBehaviour
{
    public float invulnerabilityTime = 10f;
    bool invulnerable;

    void Awake()
    {
        GetComponent<vThirdPersonController>().onReceiveDamage.AddListener(damage =>
        {
            if (invulnerable)
                damage.damageValue = 0;
        });
    }

    public void Activateinvulnerability()
    {
        StopAllCoroutines();
        StartCoroutine(Invulnerability());
    }

    IEnumerator Invulnerability()
    {
        Skill skill = SkillManager.instance.skills.Find(x => x.skillName == "INVULNERABILITY");
        invulnerable = true;
        yield return new WaitForSeconds(invulnerabilityTime * (100 + (skill == null ? 0 : (int)skill.percentUpgrade)) / 100f);
        invulnerable = false;
    }
}
