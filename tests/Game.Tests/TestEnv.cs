using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in and the game keep static state: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts a scene as the player does, with its own empty save folder, and steps frames.
/// </summary>
public static class TestEnv
{
    public const float Frame = 1f / 30f;

    /// <summary>A null scene starts an empty world.</summary>
    public static void Start(string scene)
    {
        Engine.Reset();
        string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        Application.persistentDataPath = dir;
        if (scene == null)
            return;
        Application.LoadLevel(scene);
        Engine.Run(0.2f);
    }

    public static GameObject Find(string path)
    {
        GameObject go = Engine.Find(path);
        Assert.True(go != null, "no object at " + path);
        return go;
    }

    public static void Click(string path)
    {
        UICamera.SimulateClick(Find(path));
        Engine.Step(Frame);
    }
}
