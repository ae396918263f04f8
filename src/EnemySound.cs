/*
 * Plays enemy voice clips from four random pools on one AudioSource, with a random pitch set once
 * at start. Chase loops and starts only when nothing is playing and the state is not already
 * chasing; attack, damage and death clips play once and replace whatever is playing.
 */
using UnityEngine;
using Invector;

public class EnemySound : MonoBehaviour {

	public AudioSource audioSource;
	public AudioClip[] soundChase;
	public AudioClip[] soundDeath;
	public AudioClip[] soundDamage;
	public AudioClip[] soundAttack;
	private string state = "";
	public bool randomPitch = true;
	public float minRandomPitch = 0.6f;
	public float maxRandomPitch = 1f;

	// Use this for initialization
	void Start () {
		if (randomPitch)
			audioSource.pitch = Random.Range (minRandomPitch, maxRandomPitch);

		Chase ();
		// Registers the source with a new AudioSourceController added to this object.
		gameObject.AddComponent<AudioSourceController>().audioSources.Add(audioSource);
	}

	public void Attack()
	{
		state = "Attack";
		if (soundAttack.Length == 0)
			return;
		
		audioSource.loop = false;
		audioSource.clip = soundAttack [Random.Range (0, soundAttack.Length)];
		audioSource.Play ();
	}

	public void Chase()
	{
		if (state == "Chase")
			return;
		if (audioSource.isPlaying)
			return;

		state = "Chase";
		audioSource.loop = true;
		audioSource.clip = soundChase [Random.Range (0, soundChase.Length)];
		audioSource.Play ();
	}

	public void Death()
	{
		state = "Death";
		audioSource.loop = false;
		audioSource.clip = soundDeath [Random.Range (0, soundDeath.Length)];
		audioSource.Play ();
	}

	public void Damage()
	{
		state = "Damage";
		// Damage at zero health or below plays a death clip instead.
		if (GetComponent<v_AIController>().currentHealth <= 0f)
		{
			Death ();
			return;
		}
		audioSource.loop = false;
		audioSource.clip = soundDamage [Random.Range (0, soundDamage.Length)];
		audioSource.Play ();
	}

}
