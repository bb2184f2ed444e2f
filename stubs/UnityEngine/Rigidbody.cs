// Stand-in for Unity's Rigidbody: velocity and gravity, moved by the physics step.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        public bool isKinematic;
    }
}
