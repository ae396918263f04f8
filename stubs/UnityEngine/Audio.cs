// Stand-in for Unity's audio (AudioSource, AudioClip): no sound; a source plays until stopped or its clip's length has passed.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f, minDistance = 1f;
        public bool loop;
        bool playing;
        float startTime;
        public bool isPlaying => playing && (loop || !(clip?.length > 0) || Time.unscaledTime - startTime < clip.length);
        public void Play() { playing = true; startTime = Time.unscaledTime; }
        public void Stop() { playing = false; }
    }
}
