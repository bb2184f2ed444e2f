// Stand-in for Unity's Input: the player sets mousePosition; no button is ever held.
namespace UnityEngine
{
    public static class Input
    {
        public static Vector3 mousePosition;

        public static bool GetMouseButton(int button) { return false; }
    }
}
