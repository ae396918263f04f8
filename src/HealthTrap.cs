/*
 * Destructible trap health. TakeDamage subtracts damage at most once per damageDelay seconds
 * unless fatalDestroy is set; at zero it spawns the death effect, names its ExplosionTrigger after
 * trapName, releases the debris object and destroys the whole trap hierarchy.
 */
using Invector;
using Invector.CharacterController;
using UnityEngine;

public class HealthTrap : MonoBehaviour {
  public string trapName;
  public float damageDelay;
  float time;
  public GameObject deadEffect;
  public GameObject trapParts;
  public GameObject buildAudioGO;
  public float maxHealth;
  public float currentHealth = 500;
  [HideInInspector]
  public bool needInitHealthOnStart = true;
 

	void Start()
  {
    // When health is not initialized here, the build-audio object is destroyed instead.
    if (needInitHealthOnStart)
    {
      currentHealth = maxHealth;
    }
    else
      Destroy(buildAudioGO);
    time = Time.time;
  }
	
	public void TakeDamage(int damage, bool fatalDestroy = false)
  {
		if(Time.time - time >= damageDelay || fatalDestroy)
		{
			currentHealth -= damage;
			time = Time.time;
			if(currentHealth <= 0)
			{
				if(deadEffect)
				{
					GameObject deadEffectGO = Instantiate(deadEffect, transform.position, deadEffect.transform.rotation);
					deadEffectGO.GetComponentInChildren<ExplosionTrigger>().attakerName = trapName;
				}
				if(trapParts)
				{
					trapParts.transform.parent = null;
					trapParts.SetActive(true);
				}
				
				Destroy(transform.root.gameObject);
			}
		}
	}
}
