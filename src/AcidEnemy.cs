/*
 * Each AcidAttack call starts a coroutine that waits delayAttack seconds, then instantiates
 * acidParticlePrefab at spawnPoint's position and rotation; overlapping calls each spawn one.
 */
using UnityEngine;
using System.Collections;

public class AcidEnemy : MonoBehaviour {

	public GameObject acidParticlePrefab;
	public Transform spawnPoint;
	public float delayAttack = 0.1f;

	public void AcidAttack()
	{
		StartCoroutine (AcidAttackCor ());

	}

	IEnumerator AcidAttackCor()
	{
		yield return new WaitForSeconds (delayAttack);
		Instantiate (GetComponent<AcidEnemy> ().acidParticlePrefab, GetComponent<AcidEnemy> ().spawnPoint.position, GetComponent<AcidEnemy> ().spawnPoint.rotation);
	}
}
