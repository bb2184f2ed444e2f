// Stand-in for Unity's serialization: which fields are kept, and Instantiate's copy of a tree.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        static Dictionary<Type, List<FieldInfo>> cache = new Dictionary<Type, List<FieldInfo>>();

        // The fields Unity serializes: public ones and [SerializeField] ones, base classes included.
        internal static List<FieldInfo> Fields(Type type)
        {
            List<FieldInfo> list;
            if (cache.TryGetValue(type, out list))
            {
                return list;
            }
            list = new List<FieldInfo>();
            for (Type t = type; t != null; t = t.BaseType)
            {
                BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic
                    | BindingFlags.DeclaredOnly;
                foreach (FieldInfo f in t.GetFields(flags))
                {
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsInitOnly
                        && !f.IsDefined(typeof(NonSerializedAttribute), false) && Kept(f.FieldType))
                    {
                        list.Add(f);
                    }
                }
            }
            return cache[type] = list;
        }

        // Whether Unity would serialize a field of this type.
        internal static bool Kept(Type t)
        {
            // This check also accepts nested collections: an array of arrays, a multidimensional
            // array, and a list of lists or arrays. Unity's serializer keeps none of them.
            if (t.IsArray)
            {
                return Kept(t.GetElementType());
            }
            if (t.IsGenericType)
            {
                return t.GetGenericTypeDefinition() == typeof(List<>) && Kept(t.GetGenericArguments()[0]);
            }
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            return t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t)
                && t.Assembly != typeof(object).Assembly;
        }

        internal static Component Create(Type type, GameObject go)
        {
            Component.pending = go;
            Component c = (Component)Activator.CreateInstance(type, true);
            Component.pending = null;
            go.components.Add(c);
            return c;
        }

        // A copy of the object's tree with its serialized fields, inner references remapped; then Awake.
        internal static GameObject Instantiate(GameObject src)
        {
            GameObject go = Clone(src, new Dictionary<object, object>());
            go.name = src.name + "(Clone)";
            Engine.Activate(go, null);
            return go;
        }

        // The copy is put in the scene but not yet woken.
        internal static GameObject Clone(GameObject src, Dictionary<object, object> map)
        {
            GameObject go = Build(src, null, map);
            foreach (KeyValuePair<object, object> kv in map)
            {
                GameObject g = kv.Value as GameObject;
                if (kv.Key is Component)
                {
                    Copy(kv.Key, kv.Value, map);
                }
                if (g == null)
                {
                    continue;
                }
                g.inScene = true;
                Engine.objects.Add(g);
            }
            return go;
        }

        static GameObject Build(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(src.name, false);
            go.tag = src.tag;
            go.layer = src.layer;
            go.SetActive(src.activeSelf);
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (Component c in src.components)
            {
                if (!(c is Transform))
                {
                    map[c] = Create(c.GetType(), go);
                }
            }
            if (parent != null)
            {
                go.transform.SetParent(parent, false);
            }
            foreach (Transform t in src.transform)
            {
                Build(t.gameObject, go.transform, map);
            }
            return go;
        }

        static void Copy(object src, object dst, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in Fields(src.GetType()))
            {
                f.SetValue(dst, Value(f.GetValue(src), f.FieldType, map));
            }
        }

        static object Value(object v, Type type, Dictionary<object, object> map)
        {
            object m;
            // A null field whose type is a [Serializable] class is copied here as null, whereas
            // Unity's serializer would give the copy a new default instance.
            if (v == null || v is string || type.IsValueType)
            {
                return v;
            }
            if (v is Object)
            {
                return map.TryGetValue(v, out m) ? m : v;
            }
            if (type.IsArray)
            {
                Array a = (Array)v, b = Array.CreateInstance(type.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    b.SetValue(Value(a.GetValue(i), type.GetElementType(), map), i);
                }
                return b;
            }
            object n = Activator.CreateInstance(v.GetType(), true);
            if (!(v is IList))
            {
                Copy(v, n, map);
                return n;
            }
            foreach (object e in (IList)v)
            {
                ((IList)n).Add(Value(e, type.GetGenericArguments()[0], map));
            }
            return n;
        }
    }
}
