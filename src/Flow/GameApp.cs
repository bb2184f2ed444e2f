using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's state between scenes: mode, level, deck, settings, scene loads and pause.
/// </summary>
public static class GameApp
{
    public static int levelId = 101;
    // Level of the last run, read by GameMap.FlyStar when addStar is set.
    public static int lastLevelId = 101;
    public static bool addStar;
    public static bool firToTerminal;
    public static GameMode gameMode = GameMode.LevelModel;
    public static List<PlayDeckData> player_deck = new List<PlayDeckData>();
    public static bool isTutor;
    public static bool enable_bgm = true;
    public static bool enable_sound = true;
    public static int targetFrame = 30;

    public static void LoadScene_Main()
    {
        Application.LoadLevel("Main");
    }

    public static void LoadScene_MainMenu()
    {
        Application.LoadLevel("MainMenu");
    }

    public static void LoadScene_Opening()
    {
        Application.LoadLevel("Opening");
    }

    public static void Resume()
    {
        Time.timeScale = 1;
    }

    public static bool isPaused()
    {
        return Time.timeScale == 0;
    }

    public static void StopTime()
    {
        Time.timeScale = 0;
    }

    /// <summary>
    /// On a new day (now as GlobalFunctions.GetFormatTime gives it): the next login day (1..7),
    /// not signed, the free special entry and the free gold-level entry back.
    /// </summary>
    public static void CheckRunTime(string now)
    {
        UserData ud = UserData.Instance;
        if (ud.baseData.lastDay == now)
        {
            return;
        }
        ud.baseData.lastDay = now;
        ud.baseData.loginDay = ud.baseData.loginDay % 7 + 1;
        ud.baseData.hasSigned = 0;
        ud.baseData.freeDayEntrance = 1;
        ud.exData.goldEntrance = 1;
        ud.RefreshBase();
    }
}
