// Stand-in for Unity's WaitForEndOfFrame: a coroutine resumes after LateUpdate.
namespace UnityEngine
{
    public sealed class WaitForEndOfFrame
    {
    }
}
