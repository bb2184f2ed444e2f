// Stand-in for Unity's Resources: files under Engine.ResourcesRoot (.prefab templates, text assets; art is blank).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static Dictionary<string, List<GameObject>> prefabs = new Dictionary<string, List<GameObject>>();

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static Object Load(string path, Type type)
        {
            string file = Path.Combine(Engine.ResourcesRoot, path);
            if (type.IsAssignableFrom(typeof(GameObject)) && File.Exists(file + ".prefab"))
            {
                return Roots(path)[0];
            }
            string[] found = Directory.Exists(Path.GetDirectoryName(file)) ? Directory.GetFiles(Path.GetDirectoryName(file), Path.GetFileName(file) + ".*") : new string[0];
            foreach (string f in found)
            {
                if (type.IsAssignableFrom(typeof(TextAsset)) && !f.EndsWith(".prefab") && Path.GetFileNameWithoutExtension(f) == Path.GetFileName(file))
                {
                    return ((TextAsset)Blank(typeof(TextAsset), path)).Read(f);
                }
            }
            return null;
        }

        static Object Blank(Type type, string path)
        {
            Object o = (Object)Activator.CreateInstance(type);
            o.name = Path.GetFileName(path);
            return o;
        }

        // The root templates of a .prefab file, read once.
        internal static List<GameObject> Roots(string path)
        {
            List<GameObject> roots;
            string file = Path.Combine(Engine.ResourcesRoot, path + ".prefab");
            if (!prefabs.TryGetValue(path, out roots))
            {
                prefabs[path] = roots = File.Exists(file) ? Prefab.Load(file) : null;
            }
            return roots;
        }

        public static void UnloadUnusedAssets()
        {
        }

        internal static void Forget()
        {
            prefabs.Clear();
        }
    }
}
