// Stand-in for Unity's Application: level loading, paths and platform facts.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static string loadedLevelName = "";
        public static int targetFrameRate = -1;

        // The setting PERSISTENT_DATA_PATH, else ./save.
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (path == null)
                {
                    path = "save";
                }
                return Path.GetFullPath(path);
            }
        }

        // Takes effect at the end of the current frame, or at once outside a frame.
        public static void LoadLevel(string name)
        {
            Engine.pendingLevel = name;
            if (Engine.inStep)
            {
                return;
            }
            Engine.inStep = true;
            Engine.pendingLevel = null;
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (go.transform.parent == null && !go.keep)
                {
                    Engine.DestroyNow(go);
                }
            }
            loadedLevelName = name;
            List<GameObject> made = new List<GameObject>();
            foreach (GameObject root in Resources.Roots("Scenes/" + name))
            {
                made.Add(Cloner.Clone(root, new Dictionary<object, object>()));
            }
            foreach (GameObject go in made)
            {
                Engine.Activate(go, null);
            }
            if (made.Count == 0)
            {
                Debug.LogError("Level '" + name + "' couldn't be loaded");
            }
            Engine.inStep = false;
            if (Engine.pendingLevel != null)
            {
                LoadLevel(Engine.pendingLevel);
            }
        }

        /// <summary>
        /// This only prints the address to standard output, whereas Unity's Application.OpenURL
        /// opens it in the browser.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("[OpenURL] " + url);
        }

        /// <summary>
        /// This only prints, so the program keeps running, whereas Unity's Application.Quit ends
        /// the player.
        /// </summary>
        public static void Quit()
        {
            Console.WriteLine("[Quit]");
        }
    }
}
