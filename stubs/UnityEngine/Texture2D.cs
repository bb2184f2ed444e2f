// Stand-in for Unity's Texture2D (art is blank).
namespace UnityEngine
{
    public class Texture2D : Object
    {
    }
}
