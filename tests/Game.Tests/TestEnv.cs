using System;
using System.Collections.Generic;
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
        ResetGame();
        Open(scene);
    }

    /// <summary>Starts a run (scene Main) of a level the game has with the character.</summary>
    public static void StartRun(int level, PlayerCharacter chr, GameMode mode = GameMode.LevelModel)
    {
        ResetGame();
        GameApp.levelId = level;
        GameApp.gameMode = mode;
        GameApp.player_deck.Add(new PlayDeckData(chr));
        Open("Main");
    }

    /// <summary>
    /// Steps frames until the stage has scrolled x of the level's layout to the player's place
    /// (player_front_x) or the run is over.
    /// </summary>
    public static void RunTo(float x)
    {
        for (int i = 0; Application.loadedLevelName == "Main"; i++)
        {
            float at = GlobalObjects.GameMain.player_front_x - GlobalObjects.GameStage.transform.position.x;
            if (at >= x)
            {
                return;
            }
            Assert.True(i < 3000, "the run stopped before x " + x);
            Engine.Step(Frame);
        }
    }

    /// <summary>Presses the run's button (PlayUI/jumpBtn or actionBtn) and lets it go.</summary>
    public static void Press(string button)
    {
        GameObject go = Find("PlayUI/" + button);
        UICamera.SimulatePress(go, true);
        UICamera.SimulatePress(go, false);
    }

    /// <summary>
    /// A returning player past both tutorials, signed today, with the starter gift, prepared, on the menu.
    /// </summary>
    public static UserData StartMenu(Action<UserData> prepare = null)
    {
        Start(null);
        UserData ud = UserData.Instance;
        ud.baseData.firstLogin = 0;
        ud.baseData.tutorialProgress = 1;
        ud.baseData.uiTutorialProgress = 1;
        ud.baseData.hasSigned = 1;
        ud.exData2.isGetBasicGift = true;
        if (prepare != null)
        {
            prepare(ud);
        }
        ud.RefreshBase();
        Application.LoadLevel("MainMenu");
        Engine.Run(0.2f);
        return ud;
    }

    public static LevelData Won(int stars)
    {
        LevelData d = new LevelData();
        d.star1 = stars > 0 ? 1 : 0;
        d.star2 = stars > 1 ? 1 : 0;
        d.star3 = stars > 2 ? 1 : 0;
        return d;
    }

    public static bool IsOpen(string panel)
    {
        GameObject go = Engine.Find("Camera/PanelManager/" + panel);
        return go != null && go.activeInHierarchy;
    }

    public static string Text(string path)
    {
        return Find(path).GetComponent<UILabel>().text;
    }

    // The game's state between scenes is static: every test starts from the program's start values.
    static void ResetGame()
    {
        GameApp.levelId = GameApp.lastLevelId = 101;
        GameApp.addStar = GameApp.isTutor = false;
        GameApp.enable_sound = true;
        GameApp.gameMode = GameMode.LevelModel;
        GameApp.player_deck = new List<PlayDeckData>();
        LevelReadyUI.selectChr = PlayerCharacter.CHR_DEFAULT;
        GameState.S.mainmuenuState = MainMenuState.BASE;
    }

    static void Open(string scene)
    {
        Engine.Reset();
        string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dir);
        if (scene == null)
        {
            return;
        }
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
