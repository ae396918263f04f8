/*
 * Drives an electric beam attack. ElectricAttackStart plays a random attack clip, points the
 * lightning path at the target's ElecticZombieEndPoin child and starts a damage coroutine, and
 * ElectricAttackEnd hides the beam and stops the repeats. Start unparents the path, so Update
 * moves it to this position every frame, and OnDisable destroys it.
 */
using UnityEngine;
using System.Collections;
using DigitalRuby.ThunderAndLightning;
using Invector.CharacterController;

public class ElectricEnemy : MonoBehaviour {

	public LightningBoltPathScriptBase electricPath;
	public int damage = 10;
	private vThirdPersonController player;
	private bool attacking;
	private GameObject target;
	private Coroutine damagePlayer;
    public AudioSource audioSource;
    public AudioClip[] audioClipsAttack;
    // Use this for initialization
    void Start () {
		player = GameObject.FindGameObjectWithTag ("Player").GetComponent<vThirdPersonController> ();

		electricPath.transform.parent = null;
	}

	public void ElectricAttackStart(Transform target)
	{
        if (audioSource.isPlaying)
            audioSource.Stop();

        audioSource.clip = audioClipsAttack[Random.Range(0, audioClipsAttack.Length)];
        audioSource.Play();

        this.target = target.gameObject;
		electricPath.LightningPath.List [1] = target.gameObject.GetComponentInChildren<ElecticZombieEndPoin>().gameObject;
		electricPath.gameObject.SetActive (true);
		attacking = true;
		// Stopping the running loop keeps a repeated start from doubling the damage rate.
		if (damagePlayer != null)
			StopCoroutine (damagePlayer);
		damagePlayer = StartCoroutine (DamagePlayer ());
	}

	public void ElectricAttackEnd()
	{
		electricPath.gameObject.SetActive (false);
		attacking = false;
	}
	

	void Update () {
		electricPath.transform.position = transform.position;
	}

	/// <summary>
	/// When the target has a vThirdPersonController, the damage goes to the player cached in Start
	/// and repeats every 0.2 s through a fresh coroutine while attacking is true. A HealthTrap
	/// target is hit once per start at full damage.
	/// </summary>
	IEnumerator DamagePlayer()
	{
		if (target.GetComponent<vThirdPersonController> ()) {
			int damageTemp = damage;
    		// RESISTANCE TO ELECTRICITY halves the damage, rounding the cut up: 10 becomes 5.
    		Skill skill = SkillManager.instance.skills.Find(x => x.skillName == "RESISTANCE TO ELECTRICITY");
                if (skill != null) 
                    damageTemp -= (int)Mathf.Ceil(0.5f * damageTemp);
                


            vDamage vdamage = new vDamage(damageTemp);
            vdamage.hitPosition = this.transform.position;
            vdamage.sender = this.transform;
            vdamage.reaction_id = 123;

            player.TakeDamage(vdamage, true);


			yield return new WaitForSeconds (0.2f);
			if (attacking)
				damagePlayer = StartCoroutine (DamagePlayer ());
		} else if (target.GetComponent<HealthTrap>()) {
			target.GetComponent<HealthTrap>().TakeDamage(damage, false);
		}
	}

	void OnDisable()
	{
		if (electricPath)
			Destroy (electricPath.gameObject);
	}
}
