/*
 * Forwards 0–100 slider values to the shared SoundManager's sound and music volumes.
 */
using UnityEngine;

public class SoundMenu : MonoBehaviour {

	public void SetSoundVolum(float value) {
		SoundManager.instance.VolumeSounds = value;
	}

	public void SetMusicVolum(float value) {
		SoundManager.instance.VolumeMusic = value;
	}

}
