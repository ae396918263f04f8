using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Registers its sources with SoundManager, which scales them by the music or sound volume; each
/// source keeps the volume it had at Start as its full volume.
/// </summary>
public class AudioSourceController : MonoBehaviour
{
    public List<AudioSource> audioSources = new List<AudioSource>();
    public bool isMusic;
    public bool isMenuSound;
    // Set while the music is faded by a tween, so volume changes leave it alone.
    public bool faded;
    List<float> baseVolumes = new List<float>();

    void Start()
    {
        foreach (AudioSource source in audioSources)
        {
            baseVolumes.Add(source.volume);
        }
        SoundManager.instance.AddSound(this, isMusic);
    }

    public void SetVolume(float volume)
    {
        for (int i = 0; i < audioSources.Count; i++)
        {
            audioSources[i].volume = baseVolumes[i] * volume;
        }
    }

    public float GetCurrentVolume(AudioSource source)
    {
        return baseVolumes[audioSources.IndexOf(source)] * (isMusic ? SoundManager.instance.VolumeMusic : SoundManager.instance.VolumeSounds);
    }
}
