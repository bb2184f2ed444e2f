// Stand-in for Unity's BoxCollider: size and center, scaled by the object's world scale.
namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center;

        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale, z = Vector3.Scale(s, size);
                return new Bounds(transform.position + Vector3.Scale(s, center), new Vector3(Mathf.Abs(z.x), Mathf.Abs(z.y), Mathf.Abs(z.z)));
            }
        }
    }
}
