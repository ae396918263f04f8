/*
 * Collects death and special-kill effects for one enemy. Die dissolves the skinned meshes after a
 * quality-dependent delay and then destroys the enemy; EnemyExplosion swaps the body for the
 * detached zombieParts object. Antigravity floats the ragdoll, and Tornado spins the body and ends
 * in an explosion. The class also enables a sword collider and briefly blocks melee cut decals on
 * every part after one is shown.
 */
using UnityEngine;
using System.Collections;
using Invector;
using Invector.CharacterController;

public class EnemyEffects : MonoBehaviour {

	SkinnedMeshRenderer[] enemyParts;
	float fadeIndicator;
	public float destroyEnemyTime = 30f;
	public GameObject zombieParts;
	vRotateObject vrotateObject;
	float tornadoRotationDirect;
	public GameObject rootBone;
	bool enemyExplosionActivated;
	public GameObject swordCollider;
	[HideInInspector]
	public MeleeDamagedEnemyPart[] meleeDamagedEnemyParts;

	// Use this for initialization
	void Start () {
		meleeDamagedEnemyParts = GetComponentsInChildren<MeleeDamagedEnemyPart> ();
	}

	public void Die()
	{

		// Renderers are gathered at death rather than in Start, so DieCor fades the meshes present
		// at that moment.
		enemyParts = GetComponentsInChildren<SkinnedMeshRenderer> ();

		StartCoroutine (DieCor ());
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Antigravity()
	{
		GetComponent<vRagdoll> ().StabilizationTime = 15f;
		GetComponent<vRagdoll> ().ActivateRagdoll ();

		foreach (var item in rootBone.GetComponentsInChildren<Rigidbody> ()) {
			item.useGravity = false;
			item.AddForce(transform.up * 5f, ForceMode.Impulse);
		}

		// Gravity returns after 14 s, one second before the 15 s ragdoll stabilization time ends.
		StartCoroutine (ActivateGravity (15f - 1f));
	}

	IEnumerator ActivateGravity(float activateGravityTime)
	{
		yield return new WaitForSeconds (activateGravityTime);

		foreach (var item in rootBone.GetComponentsInChildren<Rigidbody> ()) {
			item.useGravity = true;
		}
	}

	IEnumerator DieCor()
	{
		switch (QualitySettings.GetQualityLevel()) {
		case 0://min quality
			destroyEnemyTime = 5f;
			break;
		case 1://normal quality
			destroyEnemyTime = 10f;
			break;
		case 2://max quality
			destroyEnemyTime = 15f;
			break;
		}

		yield return new WaitForSeconds (destroyEnemyTime);

		while (fadeIndicator <= 1f)
		{
			fadeIndicator += 0.3f * Time.deltaTime;
			foreach (var item in enemyParts) {
				item.GetComponent<SkinnedMeshRenderer> ().material.SetFloat ("_Dissolveamount", fadeIndicator);
			}
			yield return null;
		}
		
		Destroy (this.gameObject);
	}

	public void EnemyExplosion(float delay = 0f)
	{
		// Without zombieParts the enemy is destroyed and no parts are released.
		if (!zombieParts)
		{
			Destroy(gameObject);
		}

		// The flag lets only the first call start an explosion, including when Tornado finishes
		// after an earlier explosion.
		if (enemyExplosionActivated)
			return;
		else
			enemyExplosionActivated = true;

		StartCoroutine (EnemyExplosionCor (delay));
	}

	IEnumerator EnemyExplosionCor(float delay)
	{
        yield return new WaitForSeconds(delay);

        Destroy(rootBone);

        zombieParts.transform.parent = null;
		zombieParts.SetActive (true);

		Destroy (this.gameObject);
	}

	public void Tornado()
	{
		vrotateObject = gameObject.AddComponent<vRotateObject>();
		StartCoroutine (TornadoCor ());
	}

	IEnumerator TornadoCor()
	{
		
		// Speed climbs by 1000 every 0.1 s and reaches 5000 after five steps (about 0.5 s); the
		// body then spins for 3 s more before exploding.
		while (vrotateObject.rotationSpeed.y < 5000f)
		{
			vrotateObject.rotationSpeed.y += 1000f;
			yield return new WaitForSeconds (0.1f);
		}

		yield return new WaitForSeconds (3f);

		EnemyExplosion ();
	}

	public void ActivateSwordCollider()
	{
		swordCollider.GetComponent<BoxCollider>().enabled = true;
	}

	public void DecalMeleeDamageControll()
	{
		foreach (var item in meleeDamagedEnemyParts) {
			item.CanActivateDecal = false;
		}

		StartCoroutine (ActivateMeleeDecal ());
	}

	IEnumerator ActivateMeleeDecal()
	{
		yield return new WaitForSeconds (0.3f);
		foreach (var item in meleeDamagedEnemyParts) {
			item.CanActivateDecal = true;
		}
	}
}
