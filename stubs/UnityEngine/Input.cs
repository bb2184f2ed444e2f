// Stand-in for Unity's Input: the player sets mousePosition.
namespace UnityEngine
{
    public static class Input
    {
        public static Vector3 mousePosition;
    }
}
