using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shared rules: current level, payments, rewards, lucky rewards, logging.
/// Reward strings: "C_n" coins, "D_n" diamonds, "E_n" crayons, "T_n" entrance tickets,
/// "I_id_n" n of item id; anything else ("0") is no reward.
/// </summary>
public static class GlobalFunctions
{
    public delegate void PayCallback(int result, object state);

    public class GameRwd
    {
        public string icon = "";
        public string name = "";
        public int count;
    }

    // Tickets a special level's entrance asks for.
    public static int needEntranNum = 30;

    public static void Log(string s)
    {
        Debug.Log(s);
    }

    public static string Append(params object[] parts)
    {
        return string.Concat(parts);
    }

    public static string GetFormatTime()
    {
        return DateTime.Now.ToString("yyyy-MM-dd");
    }

    /// <summary>
    /// The first map level (special and gold levels aside) not yet won, or the last one when all
    /// are won; level is the level id.
    /// </summary>
    public static void GetCurrLevel(out int map, out int level)
    {
        level = 101;
        foreach (KeyValuePair<int, LevelModel> kv in LevelManager.S.dic)
        {
            if (kv.Value.type == 3 || kv.Value.type == 4)
            {
                continue;
            }
            level = kv.Key;
            if (!UserData.Instance.levelItems.ContainsKey(kv.Key))
            {
                break;
            }
        }
        map = level / 100;
    }

    public static bool CheckCrayEnough()
    {
        if (UserData.Instance.baseData.crayonNum > 0)
        {
            return true;
        }
        GameAlert.Show("没有饼干，跑不动了！");
        PanelManager.S.Load(PanelID.POPUP_STORE_POWER, 20);
        return false;
    }

    /// <summary>
    /// Pays cost diamonds: cb(0, state) when the balance covers it; else the diamond store opens
    /// and cb(1, state).
    /// </summary>
    public static void PayDiamond(int cost, PayCallback cb, object state)
    {
        UserData ud = UserData.Instance;
        if (ud.baseData.sumDiamondNum >= cost)
        {
            ud.baseData.sumDiamondNum -= cost;
            ud.RefreshBase();
            cb(0, state);
        }
        else
        {
            GameAlert.Show("钻石不足");
            PanelManager.S.Load(PanelID.POPUP_STORE_DIAMOND, 20);
            cb(1, state);
        }
    }

    // Real-money payment: handed to the billing SDK, whose answer comes back later.
    public static void DKPay(int price, int id, string desc, int para, Action<bool> ios = null)
    {
        BillingSdk.Pay(price, id, desc, para, ios);
    }

    public static CharacterModel GetCharInfo(PlayerCharacter chr)
    {
        return CharacterManager.S.dic[(int)chr];
    }

    // Skill time multiplier: each skill level above 1 adds 0.1 s to the table's skillmax seconds.
    public static float GetChrAddSkill(PlayerCharacter chr, int level)
    {
        int max = CharacterManager.S.dic[(int)chr].skillmax;
        return 1 + (level - 1) * 0.1f / max;
    }

    // Icon and name of each reward kind but items.
    private static Dictionary<string, string[]> rwdKinds = new Dictionary<string, string[]>
    {
        { "C", new string[] { "coin", "金币" } },
        { "D", new string[] { "dia", "钻石" } },
        { "E", new string[] { "crayon", "饼干" } },
        { "T", new string[] { "ticket", "入场券" } },
    };

    public static GameRwd GetGameRwd(string s)
    {
        GameRwd r = new GameRwd();
        string[] p = s.Split('_');
        int.TryParse(p[p.Length - 1], out r.count);
        string[] kind;
        if (p[0] == "I")
        {
            ItemModel m = ItemManager.S.dic[int.Parse(p[1])];
            r.icon = m.icon;
            r.name = m.name;
        }
        else if (rwdKinds.TryGetValue(p[0], out kind))
        {
            r.icon = kind[0];
            r.name = kind[1];
        }
        else
        {
            r.count = 0;
        }
        return r;
    }

    // Grants the reward and saves.
    public static GameRwd ParseGameRwd(string s)
    {
        GameRwd r = GetGameRwd(s);
        if (r.count <= 0)
        {
            return r;
        }
        UserData ud = UserData.Instance;
        string[] p = s.Split('_');
        if (p[0] == "I")
        {
            // AddItemCnt saves.
            ud.AddItemCnt(int.Parse(p[1]), r.count);
            return r;
        }
        if (p[0] == "C")
        {
            ud.baseData.coinNum += r.count;
        }
        else if (p[0] == "D")
        {
            ud.baseData.sumDiamondNum += r.count;
        }
        else if (p[0] == "E")
        {
            ud.baseData.crayonNum += r.count;
        }
        else
        {
            ud.baseData.entrainceNum += r.count;
        }
        ud.RefreshBase();
        return r;
    }

    // A lucky reward id drawn by the rows' chances.
    public static int GetRandLuckyRwd()
    {
        return Draw(false);
    }

    // Draws a lucky reward that is no character the player owns and makes it the level's one.
    public static int GetLuckyChrRwd()
    {
        int id = Draw(true);
        UserData.Instance.baseData.luckyrwd_level = id;
        UserData.Instance.RefreshBase();
        return id;
    }

    static int Draw(bool skipOwned)
    {
        List<LuckyrewardModel> rows = new List<LuckyrewardModel>();
        int sum = 0;
        foreach (LuckyrewardModel m in LuckyrewardManager.S.dic.Values)
        {
            if (skipOwned && m.kind == 3 && UserData.Instance.FindCharacter((PlayerCharacter)m.quality).unlockCheck)
            {
                continue;
            }
            rows.Add(m);
            sum += m.chance;
        }
        int roll = UnityEngine.Random.Range(0, sum);
        foreach (LuckyrewardModel m in rows)
        {
            roll -= m.chance;
            if (roll < 0)
            {
                return m.id;
            }
        }
        return rows[0].id;
    }

    // The lucky pocket: a new lucky reward for the current mode.
    public static void AddRandLucky()
    {
        int id = GetRandLuckyRwd();
        if (GameApp.gameMode == GameMode.EndlessMode)
        {
            UserData.Instance.baseData.luckyrwd_endless = id;
        }
        else
        {
            UserData.Instance.baseData.luckyrwd_level = id;
        }
        UserData.Instance.RefreshBase();
    }

    /// <summary>
    /// At a run's start: grants the current mode's lucky reward (an item, or a character) and
    /// uses it up.
    /// </summary>
    public static void HanderLucky()
    {
        BaseData b = UserData.Instance.baseData;
        bool endless = GameApp.gameMode == GameMode.EndlessMode;
        int id = endless ? b.luckyrwd_endless : b.luckyrwd_level;
        if (id <= 0)
        {
            return;
        }
        LuckyrewardModel m = LuckyrewardManager.S.dic[id];
        if (m.kind == 2)
        {
            UserData.Instance.AddItemCnt(m.quality, 1);
        }
        else if (m.kind == 3)
        {
            UserData.Instance.FindCharacter((PlayerCharacter)m.quality).unlockCheck = true;
        }
        if (endless)
        {
            b.luckyrwd_endless = 0;
        }
        else
        {
            b.luckyrwd_level = 0;
        }
        UserData.Instance.RefreshBase();
    }

    // Back on the menu's base layer.
    public static void ClearTempData()
    {
        GameState.S.mainmuenuState = MainMenuState.BASE;
    }
}
