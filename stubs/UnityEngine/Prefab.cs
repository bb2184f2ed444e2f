// Stand-in for Unity's prefab and scene assets: reads the plain-text .prefab format (README.md).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    internal static class Prefab
    {
        // The root objects of a file ("name [Component ...] [field=value ...] [active=false] [*N]", two
        // spaces a level), as templates out of the scene.
        internal static List<GameObject> Load(string file)
        {
            List<GameObject> roots = new List<GameObject>(), all = new List<GameObject>();
            List<string[]> lines = new List<string[]>();
            List<int> depths = new List<int>();
            foreach (string raw in File.ReadAllLines(file))
            {
                string text = raw.Trim();
                if (text.Length == 0 || text.StartsWith("#"))
                {
                    continue;
                }
                depths.Add((raw.Length - raw.TrimStart().Length) / 2);
                lines.Add(text.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries));
            }
            sets.Clear();
            Build(lines, depths, 0, lines.Count, null, roots);
            foreach (KeyValuePair<GameObject, string> kv in sets)
            {
                Set(kv.Key, kv.Value);
            }
            foreach (GameObject go in roots)
            {
                Wire(go);
            }
            return roots;
        }

        // Lines from..to at one depth, each with the lines under it; "*N" makes N copies named name0..name(N-1).
        static void Build(List<string[]> lines, List<int> depths, int from, int to, Transform parent,
            List<GameObject> roots)
        {
            for (int i = from; i < to; i++)
            {
                if (depths[i] != depths[from])
                {
                    continue;
                }
                int end = i + 1;
                while (end < to && depths[end] > depths[i])
                {
                    end++;
                }
                string[] p = lines[i];
                bool many = p[p.Length - 1].StartsWith("*");
                for (int k = 0; k < (many ? int.Parse(p[p.Length - 1].Substring(1)) : 1); k++)
                {
                    GameObject go = new GameObject(many ? p[0] + k : p[0], false);
                    for (int c = 1; c < p.Length - (many ? 1 : 0); c++)
                    {
                        if (p[c] == "active=false")
                        {
                            go.SetActive(false);
                            continue;
                        }
                        if (p[c].IndexOf('=') > 0)
                        {
                            sets.Add(new KeyValuePair<GameObject, string>(go, p[c]));
                            continue;
                        }
                        Type t = Engine.FindType(p[c]);
                        if (go.GetComponent(t) == null)
                        {
                            go.AddComponent(t);
                        }
                    }
                    if (parent != null)
                    {
                        go.transform.SetParent(parent, false);
                    }
                    else
                    {
                        roots.Add(go);
                    }
                    Build(lines, depths, i + 1, end, go.transform, roots);
                }
            }
        }

        static List<KeyValuePair<GameObject, string>> sets = new List<KeyValuePair<GameObject, string>>();

        // A "field=value" part: the value of a field of the object's components; for an object
        // field, the name of an object in the same file.
        static void Set(GameObject go, string part)
        {
            string name = part.Substring(0, part.IndexOf('=')), value = part.Substring(part.IndexOf('=') + 1);
            Transform top = go.transform;
            while (top.parent != null)
            {
                top = top.parent;
            }
            foreach (Component c in go.components)
            {
                foreach (FieldInfo f in Cloner.Fields(c.GetType()))
                {
                    if (f.Name != name)
                    {
                        continue;
                    }
                    Type t = f.FieldType;
                    if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
                    {
                        f.SetValue(c, Take(Named(top.gameObject, value), t));
                    }
                    else
                    {
                        object parsed = t.IsEnum ? Enum.Parse(t, value)
                            : Convert.ChangeType(value, t, System.Globalization.CultureInfo.InvariantCulture);
                        f.SetValue(c, parsed);
                    }
                    return;
                }
            }
            throw new Exception("No field " + name + " on " + go.name);
        }

        static bool StandIn(Type t)
        {
            string a = t.Assembly.GetName().Name;
            return a == "UnityEngine" || a == "Plugins";
        }

        // Fills each serialized field still null, by the names in the tree.
        static void Wire(GameObject root)
        {
            List<GameObject> queue = new List<GameObject> { root };
            for (int i = 0; i < queue.Count; i++)
            {
                foreach (Transform t in queue[i].transform)
                {
                    queue.Add(t.gameObject);
                }
            }
            for (int i = 0; i < queue.Count; i++)
            {
                foreach (Component c in queue[i].components.ToArray())
                {
                    foreach (FieldInfo f in Cloner.Fields(c.GetType()))
                    {
                        // Unity leaves an object reference that was never assigned as null. This
                        // stub instead fills such a field from the object bearing the field's name
                        // at or below the component's object, adding the component if it is
                        // missing, or from a new child where Fill allows making one.
                        if (f.GetValue(c) == null && !f.IsDefined(typeof(HideInInspector), true))
                        {
                            Fill(c, f, queue);
                        }
                    }
                }
            }
        }

        static void Fill(Component c, FieldInfo f, List<GameObject> queue)
        {
            Type t = f.FieldType;
            bool many = t.IsArray || t.IsGenericType;
            Type e = t;
            if (t.IsArray)
            {
                e = t.GetElementType();
            }
            else if (many)
            {
                e = t.GetGenericArguments()[0];
            }
            bool link = e == typeof(GameObject) || typeof(Component).IsAssignableFrom(e);
            bool make = link && !StandIn(f.DeclaringType)
                && (e == typeof(GameObject) || e == typeof(Transform) || StandIn(e));
            if (!link)
            {
                f.SetValue(c, Empty(t, e));
                return;
            }
            GameObject go = c.gameObject;
            if (!many)
            {
                GameObject g = NamedOrMade(go, f.Name, f.Name, make, queue);
                if (g != null)
                {
                    f.SetValue(c, Take(g, t));
                }
                return;
            }
            IList items = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(e));
            for (GameObject g = Named(go, f.Name + 0); g != null; g = Named(go, f.Name + items.Count))
            {
                items.Add(Take(g, e));
            }
            if (items.Count == 0)
            {
                GameObject g = NamedOrMade(go, f.Name, f.Name + 0, make, queue);
                if (g != null)
                {
                    items.Add(Take(g, e));
                }
            }
            Array a = Array.CreateInstance(e, items.Count);
            items.CopyTo(a, 0);
            f.SetValue(c, t.IsArray ? a : items);
        }

        // A field Unity fills on its own: an empty string or array, a new serializable object.
        static object Empty(Type t, Type e)
        {
            if (t == typeof(string))
            {
                return "";
            }
            if (t.IsArray)
            {
                return Array.CreateInstance(e, 0);
            }
            if (typeof(Object).IsAssignableFrom(t))
            {
                return null;
            }
            return Activator.CreateInstance(t, true);
        }

        // The object of that name, else, where the field may have one made, a new child named made.
        static GameObject NamedOrMade(GameObject go, string name, string made, bool make, List<GameObject> queue)
        {
            GameObject g = Named(go, name);
            if (g == null && make)
            {
                g = Make(go, made, queue);
            }
            return g;
        }

        // The object itself or its nearest descendant with that name.
        static GameObject Named(GameObject go, string name)
        {
            List<Transform> queue = new List<Transform> { go.transform };
            for (int i = 0; i < queue.Count; i++)
            {
                if (queue[i].name == name)
                {
                    return queue[i].gameObject;
                }
                queue.AddRange(queue[i].children);
            }
            return null;
        }

        static GameObject Make(GameObject parent, string name, List<GameObject> queue)
        {
            GameObject g = new GameObject(name, false);
            g.transform.SetParent(parent.transform, false);
            queue.Add(g);
            return g;
        }

        static object Take(GameObject g, Type t)
        {
            if (t == typeof(GameObject))
            {
                return g;
            }
            Component c = g.GetComponent(t);
            if (c == null && !t.IsAbstract)
            {
                c = g.AddComponent(t);
            }
            return c;
        }
    }
}
