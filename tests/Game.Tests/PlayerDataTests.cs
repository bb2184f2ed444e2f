using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PlayerDataTests
{
    // A restart of the player: same save folder, fresh engine.
    static UserData Reload()
    {
        string dir = Application.persistentDataPath;
        Engine.Reset();
        Application.persistentDataPath = dir;
        return UserData.Instance;
    }

    static void Win(UserData ud, int id, int stars)
    {
        ud.levelItems[id] = TestEnv.Won(stars);
    }

    [Fact]
    public void NewPlayerAndSavedDataSurviveReload()
    {
        TestEnv.Start(null);
        UserData ud = UserData.Instance;
        Assert.Equal(1, ud.baseData.firstLogin);
        Assert.Equal(1000, ud.baseData.coinNum);
        Assert.Equal(5, ud.baseData.crayonNum);
        Assert.Equal(CharacterManager.S.dic.Count, ud.allCharacterArray.Count);
        Assert.True(ud.FindCharacter(PlayerCharacter.CHR_DEFAULT).unlockCheck);
        Assert.False(ud.FindCharacter(PlayerCharacter.CHR_Nene).unlockCheck);

        ud.baseData.coinNum = 1234;
        ud.baseData.firstLogin = 0;
        ud.exData1.isGoldVip = true;
        ud.exData2.isGetBasicGift = true;
        Win(ud, 101, 2);
        ud.baseData.UpdateSlotUnlock(1, 1);
        ud.baseData.AddUnlimitedLevel(106);
        ud.baseData.AddActivePara(ActivePara.SIGN);
        ud.UpdateMapRwd(1, 1);
        ud.AddItemCnt(507, 2);
        ud.AddItemCnt(507, 1);
        ud.FindCharacter(PlayerCharacter.CHR_Nene).unlockCheck = true;
        ud.FindCharacter(PlayerCharacter.CHR_Nene).SetLv(7);
        ud.RefreshChrInfo(PlayerCharacter.CHR_Nene);

        UserData again = Reload();
        Assert.NotSame(ud, again);
        Assert.Equal(1234, again.baseData.coinNum);
        Assert.Equal(0, again.baseData.firstLogin);
        Assert.True(again.exData1.isGoldVip);
        Assert.True(again.exData2.isGetBasicGift);
        Assert.Equal(2, again.GetMapStarsCnt(1));
        Assert.Equal(0, again.GetMapStarsCnt(2));
        Assert.True(again.baseData.GetSlotUnlock(1));
        Assert.False(again.baseData.GetSlotUnlock(2));
        Assert.True(again.baseData.GetUnlimitedLevel(106));
        Assert.Equal(1, again.baseData.activePara[(int)ActivePara.SIGN]);
        Assert.True(again.GetMapRwd(1));
        Assert.False(again.GetMapRwd(2));
        Assert.Equal(3, again.playerItems[507].count);
        CharacterData nene = again.FindCharacter(PlayerCharacter.CHR_Nene);
        Assert.True(nene.unlockCheck);
        Assert.Equal(7, nene.characterLevel);
        Assert.Equal(AddcharacterManager.S.dic[7].score / 1000f, nene.scorePersent);
    }

    [Fact]
    public void CurrentLevelIsFirstNotWon()
    {
        TestEnv.Start(null);
        UserData ud = UserData.Instance;
        int map, level;
        GlobalFunctions.GetCurrLevel(out map, out level);
        Assert.Equal(1, map);
        Assert.Equal(101, level);

        for (int id = 101; id <= 105; id++)
            Win(ud, id, 3);
        GlobalFunctions.GetCurrLevel(out map, out level);
        Assert.Equal(106, level);
        Assert.Equal(15, ud.GetMapStarsCnt(1));

        // The special level (109) is not on the way.
        foreach (int id in new int[] { 106, 107, 108, 110, 111, 112 })
            Win(ud, id, 1);
        GlobalFunctions.GetCurrLevel(out map, out level);
        Assert.Equal(2, map);
        Assert.Equal(201, level);
    }

    [Fact]
    public void PayDiamondPaidAndShort()
    {
        PanelManager pm = TestEnv.StartPanels();
        UserData ud = UserData.Instance;
        ud.baseData.sumDiamondNum = 15;
        List<int> results = new List<int>();
        GlobalFunctions.PayDiamond(10, (r, o) => results.Add(r + (int)o), 100);
        Assert.Equal(new int[] { 100 }, results.ToArray());
        Assert.Equal(5, ud.baseData.sumDiamondNum);
        Assert.False(pm.IsOpenPanel(PanelID.POPUP_STORE_DIAMOND));

        GlobalFunctions.PayDiamond(10, (r, o) => results.Add(r), null);
        Assert.NotEqual(0, results[1]);
        Assert.Equal(5, ud.baseData.sumDiamondNum);
        Assert.True(pm.IsOpenPanel(PanelID.POPUP_STORE_DIAMOND));
        Assert.Equal(5, Reload().baseData.sumDiamondNum);
    }

    [Fact]
    public void PopupOnceLockAndCrayonRefill()
    {
        PanelManager pm = TestEnv.StartPanels();
        UserData ud = UserData.Instance;
        ud.baseData.crayonNum = 0;
        int oks = 0;
        MessagePopup.PopupMessage("hello", true, () => oks++, null, CertainType.ONCELOCK);
        Engine.Step(TestEnv.Frame);
        Assert.Equal("hello", TestEnv.Text("Camera/PanelManager/Panel_Popup/label"));
        UICamera.SimulateClick(TestEnv.Find("Camera/PanelManager/Panel_Popup/okBtn"));
        UICamera.SimulateClick(TestEnv.Find("Camera/PanelManager/Panel_Popup/okBtn"));
        Assert.Equal(1, oks);
        Assert.False(pm.IsOpenPanel(PanelID.PANEL_POPUP));

        // A crayon comes back every 300 s while under the cap.
        ShowFPS.leftTime = 2;
        Engine.Run(2.1f);
        Assert.Equal(1, ud.baseData.crayonNum);
        Assert.Equal(300, ShowFPS.leftTime);
    }

    [Fact]
    public void DailyReset()
    {
        TestEnv.Start(null);
        BaseData b = UserData.Instance.baseData;
        GameApp.CheckRunTime("2026-03-01");
        Assert.Equal(1, b.loginDay);
        b.hasSigned = 1;
        b.freeDayEntrance = 0;
        UserData.Instance.exData.goldEntrance = 0;
        GameApp.CheckRunTime("2026-03-01");
        Assert.Equal(1, b.loginDay);
        Assert.Equal(1, b.hasSigned);

        GameApp.CheckRunTime("2026-03-02");
        Assert.Equal(2, b.loginDay);
        Assert.Equal(0, b.hasSigned);
        Assert.Equal(1, b.freeDayEntrance);
        Assert.Equal(1, UserData.Instance.exData.goldEntrance);
        for (int d = 3; d <= 8; d++)
            GameApp.CheckRunTime("2026-03-0" + d);
        Assert.Equal(1, b.loginDay);
        Assert.Equal("2026-03-08", Reload().baseData.lastDay);
    }

    [Fact]
    public void ParseGameRwdGrantsEachKind()
    {
        TestEnv.Start(null);
        UserData ud = UserData.Instance;
        BaseData b = ud.baseData;
        int coin = b.coinNum, dia = b.sumDiamondNum, cray = b.crayonNum, ticket = b.entrainceNum;
        GlobalFunctions.ParseGameRwd("C_500");
        GlobalFunctions.ParseGameRwd("D_10");
        GlobalFunctions.ParseGameRwd("E_2");
        GlobalFunctions.ParseGameRwd("T_5");
        GlobalFunctions.GameRwd item = GlobalFunctions.ParseGameRwd("I_510_3");
        GlobalFunctions.GameRwd none = GlobalFunctions.ParseGameRwd("0");
        Assert.Equal(new int[] { coin + 500, dia + 10, cray + 2, ticket + 5 },
            new int[] { b.coinNum, b.sumDiamondNum, b.crayonNum, b.entrainceNum });
        Assert.Equal(3, ud.playerItems[510].count);
        Assert.Equal(ItemManager.S.dic[510].icon, item.icon);
        Assert.Equal(0, none.count);

        GlobalFunctions.GameRwd shown = GlobalFunctions.GetGameRwd("C_100");
        Assert.Equal("coin", shown.icon);
        Assert.Equal(coin + 500, b.coinNum);
    }

    [Fact]
    public void TablesLoadFromShippedFiles()
    {
        TestEnv.Start(null);
        int maxLevel = 0;
        foreach (PlayerCharacter c in Enum.GetValues(typeof(PlayerCharacter)))
        {
            if (c == PlayerCharacter.NONE)
                continue;
            CharacterModel m = GlobalFunctions.GetCharInfo(c);
            maxLevel = Math.Max(maxLevel, m.max_level);
        }
        Assert.True(AddcharacterManager.S.dic.ContainsKey(maxLevel + 1));
        CharacterStatusItem st;
        Assert.True(CharacterMasterData.Instance.Find(PlayerCharacter.CHR_Nene, 8, out st));
        Assert.Equal(800, st.levelupCoin);

        int gold = 0;
        for (int map = 1; map <= 2; map++)
        {
            Assert.True(StageManager.S.dic[map].starCnt > 0);
            for (int n = 1; n <= 12; n++)
                if (LevelManager.S.dic[map * 100 + n].type == 4)
                    gold++;
        }
        Assert.Equal(1, gold);
        for (int id = 501; id <= 516; id++)
            Assert.False(string.IsNullOrEmpty(ItemManager.S.dic[id].icon));

        HashSet<int> kinds = new HashSet<int>();
        for (int i = 1; i <= SingletaskManager.S.dic.Count; i++)
            kinds.Add(SingletaskManager.S.dic[i].kind);
        for (int i = 1; i <= RandomtaskManager.S.dic.Count; i++)
            kinds.Add(RandomtaskManager.S.dic[i].kind);
        foreach (TaskType t in Enum.GetValues(typeof(TaskType)))
            Assert.Contains((int)t, kinds);
        Assert.Equal(100, StageitemManager.S.dic[(int)StageObjectType.SCORE1_1].score);
        Assert.NotEmpty(UitutorManager.S.dic);

        foreach (string key in new string[] { "UI_LOCKED", "SELECT_LEADER", "SELECT_CHR2", "SELECT_CHR3", "TEXT_YAJIRUSI", "TEXT_SCORE", "TEXT_COIN" })
            Assert.NotEqual(key, TextResManager.instance.Get(key));
    }
}
