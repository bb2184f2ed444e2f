// Stand-in for Unity's AudioSource: no sound, so Play and Stop only record whether it plays.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        private bool playing;

        public bool isPlaying
        {
            get
            {
                return playing;
            }
        }

        public void Play()
        {
            playing = true;
        }

        public void Stop()
        {
            playing = false;
        }
    }
}
