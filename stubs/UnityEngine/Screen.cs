// Stand-in for Unity's Screen: the 1136x640 design size.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width = 1136;
        public static int height = 640;
    }
}
