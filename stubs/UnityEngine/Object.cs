// Stand-in for Unity's Object: base of everything the engine owns.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objName;

        public virtual string name
        {
            get
            {
                return objName;
            }
            set
            {
                objName = value;
            }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool da = !a, db = !b;
            return da || db ? da && db : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        public override bool Equals(object o)
        {
            return ReferenceEquals(this, o) || o == null && destroyed;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (obj)
            {
                Engine.doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
            }
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject;
            if (go == null)
            {
                go = ((Component)obj).gameObject;
            }
            // Unity keeps only root objects and warns otherwise; this stub keeps the root of any
            // object.
            go.transform.root.gameObject.keep = true;
        }

        public static Object Instantiate(Object original)
        {
            // Unity clones any Object; here a component throws InvalidCastException.
            return Cloner.Instantiate((GameObject)original);
        }

        public static Object FindObjectOfType(Type type)
        {
            Object[] all = FindObjectsOfType(type);
            return all.Length > 0 ? all[0] : null;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        // Components (or GameObjects) of active objects in the scene.
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> list = new List<Object>();
            foreach (GameObject go in Engine.objects)
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    list.Add(go);
                }
                list.AddRange(go.GetComponents(type));
            }
            return list.ToArray();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o);
        }

        public override string ToString()
        {
            return name + " (" + GetType().Name + ")";
        }
    }
}
