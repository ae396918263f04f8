/*
 * Plays one random falling sound the first time the part hits an object tagged Concrete; once
 * playback ends it removes its AudioSource, AudioSourceController and this component.
 */
using UnityEngine;

public class BodyPartsFalling : MonoBehaviour {

	public AudioClip[] soundsFallingBodyParts;
	private bool startPlaying;
	private AudioSource audioSource;

	void OnEnable () {
		audioSource = GetComponent<AudioSource>();

	}

	void OnCollisionEnter(Collision collision)
	{
		if (!startPlaying && collision.transform.tag == "Concrete")
		{
			audioSource.clip = soundsFallingBodyParts[Random.Range(0, soundsFallingBodyParts.Length)];
			audioSource.Play ();
			// The flag keeps later impacts from replaying.
			startPlaying = true;
		}
	}

	void Update ()
	{
		if (startPlaying && !audioSource.isPlaying)
		{
			Destroy (audioSource);
			Destroy (GetComponent<AudioSourceController>());
			Destroy (this);
		}
	}
}
