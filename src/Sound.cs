/*
 * Plays a sound from this object, picking a random clip and optionally a random pitch on Start,
 * and for non-looping sources destroys its own object after the clip's length. Spawn clones this
 * object at a given position with the same rotation.
 */
using UnityEngine;
using System.Collections;

public class Sound : MonoBehaviour {

	public bool isMusic = false;

	float time = 0;
	
	[HideInInspector]
	public float startPitch;
	public AudioSource audioSource;
	private GameObject soundID;
	public AudioClip[] audioClips;

	public bool randomPitch = false;
	public float minRandomPitch = 0.5f;
	public float maxRandomPitch = 1.0f;

	public bool playOnAwake;

	void Start() {

		if(audioClips.Length > 0)
		{
			int random = Random.Range(0, audioClips.Length);
			audioSource.clip = audioClips[random];
			// Appends the chosen clip's string form to the object name.
			gameObject.name = gameObject.name + "_" + audioClips[random];
		}
		
		if(randomPitch)
		{	
			audioSource.pitch = Random.Range(minRandomPitch, maxRandomPitch);
		}
		
		// startPitch records the pitch after any randomising.
		startPitch = audioSource.pitch;
		
		if(playOnAwake)
			audioSource.Play();

	}
	
	void OnEnable() {
		
		// On the first enable both OnEnable and Start call Play, so the clip restarts when Start
		// runs.
		if(playOnAwake)
			audioSource.Play();
			
		if(!audioSource.loop) {
			StartCoroutine(DestroySound());
		}
	}
	
	public void Spawn(Vector3 position) {
		Instantiate(gameObject, position, transform.rotation);
	}

	/// <summary>
	/// Waits the clip's length in seconds as is, without adjusting for pitch.
	/// </summary>
	IEnumerator DestroySound() {
		// OnEnable runs before Start picks a random clip, so the length is read a frame later.
		yield return null;
		time = GetComponent<AudioSource>().clip.length;
		yield return new WaitForSeconds(time);
		Destroy(gameObject);
    }
	
}
