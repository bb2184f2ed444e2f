// The stand-in player: does the host's part (loads a scene, steps frames, passes the user's clicks
// to the game, prints what is shown). Commands come from standard input; see README.md.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
    const float Frame = 1f / 30f;

    public static int Main(string[] args)
    {
        // The game's components are found by class name: make sure the game's assembly is loaded.
        System.Reflection.Assembly.Load("Game");
        string scene = args.Length > 0 ? args[0] : "Title";
        Application.LoadLevel(scene);
        Engine.Run(0.1f);
        Console.WriteLine("> scene " + scene + " loaded");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] a = line.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (a.Length == 0 || a[0].StartsWith("#"))
            {
                continue;
            }
            Console.WriteLine("> " + line.Trim());
            try
            {
                if (a[0] == "quit")
                {
                    break;
                }
                Run(a);
            }
            catch (Exception e)
            {
                Console.WriteLine("! " + e.GetType().Name + ": " + e.Message);
            }
        }
        return 0;
    }

    static void Run(string[] a)
    {
        switch (a[0])
        {
            case "wait":
                Engine.Run(Num(a[1]));
                return;
            case "click":
                if (a.Length > 3)
                {
                    Input.mousePosition = new Vector3(Num(a[2]), Num(a[3]), 0);
                }
                UICamera.SimulateClick(Target(a[1]));
                break;
            case "press":
                UICamera.SimulatePress(Target(a[1]), a[2] == "down");
                break;
            case "drag":
                UICamera.SimulateDrag(Target(a[1]), new Vector2(Num(a[2]), Num(a[3])));
                break;
            case "show":
                if (a.Length > 1)
                {
                    Show(Target(a[1]).transform, 0);
                }
                else
                {
                    foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
                    {
                        if (t.parent == null)
                        {
                            Show(t, 0);
                        }
                    }
                }
                return;
            case "data":
                string file = Path.Combine(Application.persistentDataPath, "prefs.json");
                if (!File.Exists(file))
                {
                    Console.WriteLine("(nothing saved)");
                }
                else
                {
                    System.Text.Json.JsonDocument saved = System.Text.Json.JsonDocument.Parse(File.ReadAllText(file));
                    foreach (var kv in saved.RootElement.EnumerateObject())
                    {
                        Console.WriteLine(kv.Name + ": " + kv.Value);
                    }
                }
                return;
            default:
                Console.WriteLine("! unknown command " + a[0]);
                return;
        }
        Engine.Step(Frame);
    }

    static GameObject Target(string path)
    {
        GameObject go = Engine.Find(path);
        if (go == null)
        {
            throw new ArgumentException("no active object at " + path);
        }
        return go;
    }

    static float Num(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    static void Show(Transform t, int depth)
    {
        if (!t.gameObject.activeInHierarchy)
        {
            return;
        }
        string text = new string(' ', depth * 2) + t.name;
        UILabel label = t.GetComponent<UILabel>();
        if (label != null)
        {
            text += " \"" + label.text + "\"" + (label.enabled ? "" : " (off)");
        }
        UISprite sprite = t.GetComponent<UISprite>();
        if (sprite != null)
        {
            text += " [" + sprite.spriteName + "]" + (sprite.enabled && sprite.alpha > 0 ? "" : " (off)");
        }
        Renderer renderer = t.GetComponent<Renderer>();
        if (renderer != null && !renderer.enabled)
        {
            text += " (off)";
        }
        AudioSource audio = t.GetComponent<AudioSource>();
        if (audio != null)
        {
            text += audio.isPlaying ? " (playing)" : " (not playing)";
        }
        if (t.localPosition.z != 0)
        {
            text += " z " + t.localPosition.z.ToString(CultureInfo.InvariantCulture);
        }
        Console.WriteLine(text);
        for (int i = 0; i < t.childCount; i++)
        {
            Show(t.GetChild(i), depth + 1);
        }
    }
}
