/*
 * Keeps lists of audio controllers split into sounds and music and applies two volume levels to
 * them, read from PlayerPrefs on a 0–100 scale and held as 0–1. Pause mutes every controller not
 * flagged as a menu sound and restores the current level on resume, and the volume setters respect
 * that state. The instance getter creates a persistent SoundManager object on first use if none is
 * set.
 */
using UnityEngine;
using System.Collections.Generic;


public class SoundManager : MonoBehaviour {

    public bool allOff = false;
	/// <summary>
	/// Assigned only by the instance getter.
	/// </summary>
	private static SoundManager _instance;
    public bool pauseActive = false;

    public List<AudioSourceController> sounds = new List<AudioSourceController>();
    public List<AudioSourceController> music = new List<AudioSourceController>();

    void Start() {
        // Stored values are on a 0–100 scale; the setter divides by 100, so the default 100
        // becomes 1.
        VolumeSounds = PlayerPrefs.GetFloat("Volume Sounds", 100);
        VolumeMusic = PlayerPrefs.GetFloat("Volume Music", 100);
    }

    void Update()
    {
    }

    public void Pause(bool activate)
    {
        pauseActive = activate;
        if (activate)
        {
            tempVolumeSounds = _volumeSounds;
            tempvolumeMusic = _volumeMusic;
        }
        foreach (AudioSourceController musicController in music)
        {
            if (musicController)
            {
                // With activate true, non-menu controllers go to 0 and menu ones keep the level;
                // with false, every controller returns to the current level.
                if(!musicController.isMenuSound && activate)
                {
                    musicController.SetVolume(0);
                }
                else
                {
                    musicController.SetVolume(_volumeMusic);
                }
            }
        }
        foreach (AudioSourceController sound in sounds)
        {
            if (sound)
            {
                if(!sound.isMenuSound && activate)
                {
                    sound.SetVolume(0);
                }
                else
                {
                    sound.SetVolume(_volumeSounds);
                }
            }
        }
    }

    /// <summary>
    /// New controllers get the current level straight away, even while paused, and Clear then drops
    /// destroyed entries.
    /// </summary>
    public void AddSound(AudioSourceController soundController, bool isMusic)
    {
        if (!soundController)
            return;

        if (isMusic)
        {
            soundController.SetVolume(_volumeMusic);
            music.Add(soundController);
        }
        else
        {
            soundController.SetVolume(_volumeSounds);
            sounds.Add(soundController);
        }

        Clear();
    }
	
	public float VolumeSounds {
        get { return _volumeSounds; }
        set {
            // Example: a slider value of 50 gives 0.5. While paused only menu sounds are updated;
            // otherwise every live sound is.
            _volumeSounds = value/100;
            foreach (AudioSourceController sound in sounds)
            {
                if(sound.isMenuSound && pauseActive)
                {
                    sound.SetVolume(_volumeSounds);
                }
                if (!pauseActive)
                {
                    if(sound)
                    sound.SetVolume(_volumeSounds);
                }
            }
        }
    }

    public float VolumeMusic {
        get { return _volumeMusic; }
        set {
            _volumeMusic = value/100;
            foreach (AudioSourceController soundController in music) {
                // Music also skips controllers whose faded flag is set.
                if (soundController.isMenuSound && pauseActive) {
                    soundController.SetVolume(_volumeMusic);
                }
                if (!pauseActive) {
                    if (soundController)
                        if (soundController.faded == false) {
                            soundController.SetVolume(_volumeMusic);
                        }
                }
            }
        }
    }

    /// <summary>
    /// These hold the 0–1 level; writing them directly skips both the division by 100 and the
    /// update of controllers.
    /// </summary>
    public float _volumeSounds = 1.0f;
    public float _volumeMusic = 1.0f;

    private float tempVolumeSounds = 1f;
    private float tempvolumeMusic = 1f;

    public static SoundManager instance {
        get {
            // Creates a new object named SoundManager and keeps it across scene loads; its Start
            // then loads the saved volumes.
            if (_instance == null) {
                if (!_instance) {
                    GameObject soundManager = new GameObject();
                    soundManager.name = "SoundManager";
                    _instance = soundManager.AddComponent<SoundManager>();
                }
                DontDestroyOnLoad(_instance.gameObject);
            }

            return _instance;
        }
    }

    /// <summary>
    /// Removes destroyed or null entries; i-- keeps the index on the element that slid into the
    /// freed slot. Example: [a, null, b] removes index 1, steps back to 0, then moves to 1, which
    /// is now b.
    /// </summary>
    public void Clear()
    {
        for (int i = 0; i < sounds.Count; i++)
        {
                if (sounds[i] == null)
                {
                    sounds.RemoveAt(i);
                    i--;
                }
        }

        for (int i = 0; i < music.Count; i++)
        {
            if(music[i] == null)
            {
                music.RemoveAt(i);
                i--;
            }
        }
    }
}
