/*
 * On Attack, plays the blast sound, detaches the explosion and body-part objects so they outlive
 * this enemy, shows them, then destroys the enemy.
 */
using UnityEngine;

public class ZombieBomber : MonoBehaviour
{
    public GameObject explosion;
    public GameObject zombieAB_Parts;
    public AudioSource audioSource;
    public Sound soundAttackExplosion;
    

    public void Attack()
    {
        audioSource.Play();
        soundAttackExplosion.Spawn(transform.position); 
        explosion.transform.parent = null;
        explosion.SetActive(true);
        zombieAB_Parts.transform.parent = null;
        zombieAB_Parts.SetActive(true);
        Destroy(gameObject);
    }
}
