// Stand-in for Unity's Physics: rigidbodies move by velocity; colliders that newly overlap get OnTriggerEnter.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
        internal static HashSet<long> touching = new HashSet<long>();

        internal static void Simulate(float dt)
        {
            List<Collider> cols = new List<Collider>();
            foreach (GameObject go in Engine.objects.ToArray())
            {
                Rigidbody r = go.rigidbody;
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                if (r != null && !r.isKinematic)
                {
                    if (r.useGravity)
                    {
                        r.velocity += gravity * dt;
                    }
                    go.transform.position += r.velocity * dt;
                }
                cols.AddRange(System.Array.FindAll(go.GetComponents<Collider>(), c => c.enabled));
            }
            HashSet<long> now = new HashSet<long>();
            Bounds[] b = cols.ConvertAll(c => c.bounds).ToArray();
            for (int i = 0; i < b.Length; i++)
            {
                for (int j = i + 1; j < b.Length; j++)
                {
                    Collider x = cols[i], y = cols[j];
                    long key = ((long)x.GetHashCode() << 32) ^ (uint)y.GetHashCode();
                    if (x.gameObject == y.gameObject || !b[i].Intersects(b[j])
                        || x.attachedRigidbody != null && x.attachedRigidbody == y.attachedRigidbody)
                    {
                        continue;
                    }
                    if (!now.Add(key) || touching.Contains(key))
                    {
                        continue;
                    }
                    // Unity sends this only when a trigger collider and a rigidbody are involved;
                    // here any overlap does.
                    x.gameObject.SendMessage("OnTriggerEnter", y, SendMessageOptions.DontRequireReceiver);
                    y.gameObject.SendMessage("OnTriggerEnter", x, SendMessageOptions.DontRequireReceiver);
                }
            }
            touching = now;
        }
    }
}
