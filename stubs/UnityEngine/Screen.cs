// Stand-in for Unity's Screen: the 1136 pixel design width.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width = 1136;
    }
}
