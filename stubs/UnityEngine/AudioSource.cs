// Stand-in for Unity's AudioSource: no sound; Play records that it played.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, mute;
        public float volume = 1f, pitch = 1f;
        [System.NonSerialized] public bool played, isPlaying;

        public void Play() { played = isPlaying = true; }

        public void Stop() { isPlaying = false; }
    }
}
