/*
 * Grinder trap that, when an AI enemy enters its trigger, plays an attack sound, explodes the
 * enemy, credits the score to "Zombie Grinder", triggers a bomber attack and reveals one more
 * blood object per kill. The player is damaged through the shared MeleeTrap logic. Sound
 * alternates between a looping idle clip and a one-shot attack clip, and Update returns to idle
 * once the attack clip stops.
 */
using Invector;
using Invector.CharacterController;
using System.Collections.Generic;
using UnityEngine;

public class ChainsawTrap : MeleeTrap
{
  int kills = 0;
  public List<GameObject> blood = new List<GameObject>();

  public AudioClip chainsawTrapIdleSound;
  public AudioClip chainsawTrapAttackSound;
  public AudioSource audioSource;
  string state = string.Empty;

  void Start()
  {
    IdleSound();
  }

  void OnTriggerEnter(Collider collider)
	{
    if (collider.GetComponent<v_AIController>())
    {
      AttackSound();
      if (collider.GetComponent<EnemyEffects>())
      {
        collider.GetComponent<v_AIController>().GetComponent<EnemyEffects>().EnemyExplosion(0f);
      }
      collider.GetComponent<v_AIController>().SetScoreForEnemy(null, "Zombie Grinder");
			BomberEnemyDamage(collider);
      kills += 1;

      // Kills past five match no case, so the blood stages stop at the fifth list entry.
      switch (kills)
      {
        case 1:
          blood[kills - 1].SetActive(true);
          break;
        case 2:
          blood[kills - 1].SetActive(true);
          break;
        case 3:
          blood[kills - 1].SetActive(true);
          break;
        case 4:
          blood[kills - 1].SetActive(true);
          break;
        case 5:
          blood[kills - 1].SetActive(true);
          break;
      }
    }

    PlayerDamage(collider);
  }

  void Update()
  {
    IdleSound();
  }

  void IdleSound()
  {
    if (state != "Idle" && !audioSource.isPlaying)
    {
      state = "Idle";
      audioSource.minDistance = 1.5f;
      audioSource.pitch = 1f;
      audioSource.loop = true;
      audioSource.clip = chainsawTrapIdleSound;
      audioSource.Play();
    }
  }

  void AttackSound()
  {
    state = "Attack";
    audioSource.pitch = 1.4f;
    audioSource.minDistance = 2.5f;
    audioSource.loop = false;
    audioSource.clip = chainsawTrapAttackSound;
    audioSource.Play();
  }
}
