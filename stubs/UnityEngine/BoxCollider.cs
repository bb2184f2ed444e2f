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
                Vector3 scale = transform.lossyScale;
                Vector3 extent = Vector3.Scale(scale, size);
                extent = new Vector3(Mathf.Abs(extent.x), Mathf.Abs(extent.y), Mathf.Abs(extent.z));
                return new Bounds(transform.position + Vector3.Scale(scale, center), extent);
            }
        }
    }
}
