using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using Lean.Localization;

/// <summary>
/// Reports a kill to the wave controller exactly once, whether it comes from a death call or from
/// the object being disabled.
/// </summary>
public class ZombieDead : MonoBehaviour
{
    bool dead = false;
    WaveController waveController;
    public int cashForZombie = 100;

    void Start()
    {
        waveController = FindObjectOfType<WaveController>();
    }

    public void EnemyDead(bool killed = true)
    {
        if (waveController)
        {
            // The dead flag keeps OnDisable from counting the same enemy twice.
            if (!dead)
            {
                waveController.EnemyDead();
                dead = true;
                if (GetComponent<vMeleeManager>())
                {
                    Destroy(GetComponent<vMeleeManager>());
                }
                // No cash is awarded in the infinite scene, nor for an enemy removed without a kill.
                if (killed && LoadLevel.levelNameStatic != "Zombie Scene Infinite")
                {
                    PlayerData.instance.cash += cashForZombie;
                }
                if (killed && GetComponent<SpawnDropObject>())
                {
                    GetComponent<SpawnDropObject>().Spawn();
                }

                // Removes only this component, so the enemy body stays.
                Destroy(this);

            }
        }
    }

    /// <summary>
    /// Covers enemies removed without a death call, so the wave count can still reach zero. Only
    /// one a trap or blast credited as a kill pays its cash and drop.
    /// </summary>
    void OnDisable()
    {
        if (!dead)
        {
            EnemyDead(GetComponent<Invector.v_AIController>().setScoreForKilledZombie);
        }
    }

}
