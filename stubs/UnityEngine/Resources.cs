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
            if (type.IsAssignableFrom(typeof(TextAsset)) && File.Exists(file + ".txt"))
            {
                return ((TextAsset)Blank(typeof(TextAsset), path)).Read(file + ".txt");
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
            if (prefabs.TryGetValue(path, out roots))
            {
                return roots;
            }
            roots = new List<GameObject>();
            if (File.Exists(file))
            {
                roots = Prefab.Load(file);
            }
            prefabs[path] = roots;
            return roots;
        }

        /// <summary>
        /// Does nothing in this stub, unlike Unity, whose UnloadUnusedAssets frees assets nothing
        /// references and returns an AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets()
        {
        }

        internal static void Forget()
        {
            prefabs.Clear();
        }
    }
}
