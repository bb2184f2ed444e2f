// Stand-in for Unity's Transform: the tree and positions (world position honours parents' position and scale).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal List<Transform> children = new List<Transform>();
        Transform up;
        [SerializeField]
        private Vector3 m_LocalPosition;
        [SerializeField]
        private Quaternion m_LocalRotation = Quaternion.identity;
        [SerializeField]
        private Vector3 m_LocalScale = Vector3.one;

        public Vector3 localPosition
        {
            get
            {
                return m_LocalPosition;
            }
            set
            {
                m_LocalPosition = value;
            }
        }
        public Quaternion localRotation
        {
            get
            {
                return m_LocalRotation;
            }
            set
            {
                m_LocalRotation = value;
            }
        }
        public Vector3 localScale
        {
            get
            {
                return m_LocalScale;
            }
            set
            {
                m_LocalScale = value;
            }
        }
        public Vector3 localEulerAngles
        {
            get
            {
                return m_LocalRotation.eulerAngles;
            }
            set
            {
                m_LocalRotation = Quaternion.Euler(value);
            }
        }
        public Vector3 lossyScale
        {
            get
            {
                return up == null ? m_LocalScale : Vector3.Scale(up.lossyScale, m_LocalScale);
            }
        }
        public Transform root
        {
            get
            {
                return up == null ? this : up.root;
            }
        }
        public Transform parent
        {
            get
            {
                return up;
            }
            set
            {
                SetParent(value, true);
            }
        }
        public int childCount
        {
            get
            {
                return children.Count;
            }
        }

        public Vector3 position
        {
            get
            {
                // Parent rotation is ignored here, unlike Unity, where a parent's rotation also
                // turns the child's world position; the setter below undoes only position and
                // scale.
                return up == null ? m_LocalPosition : up.position + Vector3.Scale(up.lossyScale, m_LocalPosition);
            }
            set
            {
                m_LocalPosition = up == null ? value : Div(value - up.position, up.lossyScale);
            }
        }

        static Vector3 Div(Vector3 a, Vector3 b)
        {
            return new Vector3(Div(a.x, b.x), Div(a.y, b.y), Div(a.z, b.z));
        }

        static float Div(float a, float b)
        {
            return b == 0f ? 0f : a / b;
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position, scale = lossyScale;
            if (up != null)
            {
                up.children.Remove(this);
            }
            up = p;
            if (p != null)
            {
                p.children.Add(this);
            }
            if (worldPositionStays)
            {
                // Only world position and scale are kept here, while Unity's SetParent with
                // worldPositionStays keeps the world rotation as well.
                position = pos;
                m_LocalScale = Div(scale, p == null ? Vector3.one : p.lossyScale);
            }
            Engine.Activate(gameObject, null);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }

        // A child by name, or a descendant by "a/b" path.
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                t = t.children.Find(c => c.name == part && !c.destroyed);
                if (t == null)
                {
                    break;
                }
            }
            return t;
        }

        public Transform FindChild(string name)
        {
            return Find(name);
        }

        public void Translate(Vector3 translation)
        {
            position += translation;
        }

        public void Translate(float x, float y, float z)
        {
            Translate(new Vector3(x, y, z));
        }
    }
}
