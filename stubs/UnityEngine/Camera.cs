// Stand-in for Unity's Camera: nothing is drawn.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
    }
}
