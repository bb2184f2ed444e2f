// Stand-in for Unity's Collider.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        public virtual Bounds bounds
        {
            get
            {
                return new Bounds(transform.position, Vector3.zero);
            }
        }

        public Rigidbody attachedRigidbody
        {
            get
            {
                Rigidbody r = null;
                for (Transform t = transform; t != null && r == null; t = t.parent)
                {
                    r = t.GetComponent<Rigidbody>();
                }
                return r;
            }
        }
    }
}
