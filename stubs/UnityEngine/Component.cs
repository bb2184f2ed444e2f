// Stand-in for Unity's Component: a part of a GameObject.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        [ThreadStatic] internal static GameObject pending;
        GameObject go = pending;

        public GameObject gameObject
        {
            get
            {
                return go;
            }
            internal set
            {
                go = value;
            }
        }
        public Transform transform
        {
            get
            {
                return go.transform;
            }
        }
        public override string name
        {
            get
            {
                return go.name;
            }
            set
            {
                go.name = value;
            }
        }
        public Renderer renderer
        {
            get
            {
                return go.renderer;
            }
        }
        public Collider collider
        {
            get
            {
                return go.collider;
            }
        }
        public Rigidbody rigidbody
        {
            get
            {
                return go.rigidbody;
            }
        }

        /// <summary>
        /// A tag that is not defined simply gives false in this stub, unlike Unity, which reports
        /// an error for a tag missing from the project's tag list.
        /// </summary>
        public bool CompareTag(string t)
        {
            return go.tag == t;
        }

        public T GetComponent<T>() where T : Component
        {
            return go.GetComponent<T>();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            return go.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            return go.GetComponentsInChildren<T>(false);
        }
    }
}
