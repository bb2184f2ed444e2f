// Stand-in for Unity's AudioSource: no sound, so Play does nothing.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public void Play() { }
    }
}
