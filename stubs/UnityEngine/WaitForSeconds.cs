// Stand-in for Unity's WaitForSeconds: a coroutine waits this much scaled time.
namespace UnityEngine
{
    public sealed class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
