// Stand-in for Unity's GameObject.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool inScene, keep;
        bool self = true;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool scene)
        {
            this.name = name;
            AddComponent(typeof(Transform));
            inScene = scene;
            if (scene)
            {
                Engine.objects.Add(this);
            }
        }

        public Transform transform
        {
            get
            {
                return (Transform)components[0];
            }
        }
        public GameObject gameObject
        {
            get
            {
                return this;
            }
        }
        public bool activeSelf
        {
            get
            {
                return self;
            }
        }
        public bool activeInHierarchy
        {
            get
            {
                return self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
            }
        }
        public bool active
        {
            get
            {
                return activeInHierarchy;
            }
            set
            {
                SetActive(value);
            }
        }
        public Renderer renderer
        {
            get
            {
                return GetComponent<Renderer>();
            }
        }
        public Collider collider
        {
            get
            {
                return GetComponent<Collider>();
            }
        }
        public Rigidbody rigidbody
        {
            get
            {
                return GetComponent<Rigidbody>();
            }
        }

        public void SetActive(bool value)
        {
            if (self == value)
            {
                return;
            }
            self = value;
            Engine.Activate(this, null);
        }

        // Adds what RequireComponent asks for first; in the scene the new behaviour wakes at once.
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type need in r.types)
                {
                    if (GetComponent(need) == null)
                    {
                        AddComponent(need);
                    }
                }
            }
            Component c = Cloner.Create(type, this);
            Engine.Activate(this, c);
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return components.Find(c => type.IsInstanceOfType(c) && !c.destroyed);
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        public Component[] GetComponents(Type type)
        {
            return components.FindAll(c => type.IsInstanceOfType(c) && !c.destroyed).ToArray();
        }

        public T[] GetComponents<T>() where T : Component
        {
            return Array.ConvertAll(GetComponents(typeof(T)), c => (T)c);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
        {
            List<T> list = new List<T>();
            if (includeInactive || activeInHierarchy)
            {
                list.AddRange(GetComponents<T>());
                foreach (Transform t in transform)
                {
                    list.AddRange(t.gameObject.GetComponentsInChildren<T>(includeInactive));
                }
            }
            return list.ToArray();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            T[] all = GetComponentsInChildren<T>(false);
            return all.Length > 0 ? all[0] : null;
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value)
        {
            SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        }

        // Calls the method (public or not) on every component of an active object.
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool got = false;
            foreach (Component c in components.ToArray())
            {
                if (activeInHierarchy && !c.destroyed && Engine.Method(c.GetType(), methodName) != null)
                {
                    got = true;
                    Engine.Invoke(c, methodName, value);
                }
            }
            if (!got && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        // An active object by name, or by path from a root when the name has a '/'.
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.objects)
            {
                Transform t = go.transform;
                if (name.Contains("/"))
                {
                    bool fromRoot = t.parent == null && name.StartsWith(go.name + "/");
                    t = fromRoot ? t.Find(name.Substring(go.name.Length + 1)) : null;
                }
                else if (go.name != name)
                {
                    t = null;
                }
                if (t != null && t.gameObject.activeInHierarchy)
                {
                    return t.gameObject;
                }
            }
            return null;
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }
}
