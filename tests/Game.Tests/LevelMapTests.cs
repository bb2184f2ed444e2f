using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LevelMapTests
{
    /// <summary>
    /// Scene paths are built by joining strings: P is the panel manager under the camera, and Map
    /// and Ready end in a slash so that a child's name can follow.
    /// </summary>
    const string P = "Camera/PanelManager/";
    const string Map = P + "Panel_LevelMap/";
    const string Ready = P + "Panel_LevelReady/";

    // The menu with the first `won` levels of the table won (stars each), prepare's changes, then
    // the map opened.
    static UserData OpenMap(int won, int stars, Action<UserData> prepare = null)
    {
        // The statics are set before the menu starts: the wheel goes back to map 1 and the note
        // flag is set. The endless-unlock test clears that flag again in its prepare step, which
        // runs after these lines.
        GameMap.rotateMapID = 1;
        GameMap.hasNoteMap = true;
        NativeCallBack.charList.Clear();
        UserData ud = TestEnv.StartMenu(u =>
        {
            // won counts down once per key, in the order the level table yields its keys, so only
            // the first won keys are marked won with the given stars; with won 0 nothing is
            // marked.
            foreach (int id in LevelManager.S.dic.Keys)
            {
                if (won-- > 0)
                {
                    u.levelItems[id] = TestEnv.Won(stars);
                }
            }
            if (prepare != null)
            {
                prepare(u);
            }
        });
        TestEnv.Click("Camera/MainMenuCommon/BASE/mapBtn");
        // Engine time runs on after the click, so what the click started over later frames has
        // happened before callers look for map items.
        Engine.Run(0.2f);
        return ud;
    }

    /// <summary>
    /// Looks through every MapItem under levelParent for the level id; gives null when the map has
    /// no point for it, as the first test expects for 212.
    /// </summary>
    static MapItem Item(int id)
    {
        foreach (MapItem m in TestEnv.Find(Map + "rotateBall/levelParent").transform.GetComponentsInChildren<MapItem>())
        {
            if (m.levelid == id)
            {
                return m;
            }
        }
        return null;
    }

    /// <summary>
    /// Meant for objects held by reference: the click goes through UICamera and then one frame of
    /// TestEnv.Frame runs before the next check.
    /// </summary>
    static void Click(GameObject go)
    {
        UICamera.SimulateClick(go);
        Engine.Step(TestEnv.Frame);
    }

    static bool Open(string panel)
    {
        return TestEnv.IsOpen(panel);
    }

    static string Text(string path)
    {
        return TestEnv.Text(path);
    }

    static float Wheel()
    {
        return TestEnv.Find(Map + "rotateBall").transform.localEulerAngles.z;
    }

    /// <summary>
    /// Level 101 is the first of map 1 and opens even with nothing won, so the ready panel shows
    /// for any won count; won levels get three stars here.
    /// </summary>
    static UserData OpenReady(int won, Action<UserData> prepare = null)
    {
        UserData ud = OpenMap(won, 3, prepare);
        Click(Item(101).gameObject);
        Engine.Run(0.2f);
        return ud;
    }

    [Fact]
    public void MapPlacesBothMapsPointsWithStarsCurrentAndLocked()
    {
        OpenMap(2, 2);
        Transform levels = TestEnv.Find(Map + "rotateBall/levelParent").transform;
        // One parent holds the points of both maps together.
        Assert.Equal(23, levels.GetComponentsInChildren<MapItem>().Length);
        MapItem won = Item(101);
        Assert.Equal(new Vector3(-406, 109, 0), won.transform.localPosition);
        Assert.Equal("star", won.transform.Find("starSpr1").GetComponent<UISprite>().spriteName);
        Assert.Equal("star2", won.transform.Find("starSpr2").GetComponent<UISprite>().spriteName);
        Assert.Equal("level_general", Item(103).transform.Find("iconSpr").GetComponent<UISprite>().spriteName);
        Vector3 chr = levels.Find("chrObj").localPosition;
        // With 101 and 102 won, 103 is the current level, and the character marker stands within
        // 46 units of it.
        Assert.True((Item(103).transform.localPosition - chr).magnitude < 46);
        Assert.Equal("level_empty", Item(104).transform.Find("iconSpr").GetComponent<UISprite>().spriteName);
        Assert.True(Item(109).transform.Find("freeSpr").GetComponent<UISprite>().enabled);
        Assert.Null(Item(212));
        // Two won levels at two stars each give map 1 four of the 30 stars its chest needs.
        Assert.Equal("4/30", Text(Map + "cageLabel"));
    }

    [Fact]
    public void DragTurnsTheWheelWithinLimitsAndReleaseSnapsToAMap()
    {
        OpenMap(0, 0, u => u.levelItems[201] = TestEnv.Won(3));
        GameObject ball = TestEnv.Find(Map + "rotateBall/mapSpr");
        UICamera.SimulateDrag(ball, new Vector2(-300, 0));
        UICamera.SimulateDrag(ball, new Vector2(-300, 0));
        // With precision 2, Assert.Equal rounds both angles to two decimals. The wheel reads 60
        // after two drags of -300, and a further drag of -400 cannot turn it past that.
        Assert.Equal(60, Wheel(), 2);
        UICamera.SimulateDrag(ball, new Vector2(-400, 0));
        Assert.Equal(60, Wheel(), 2);
        // Releasing at 60 picks map 2, and the chest label switches to map 2's stars: the three of
        // level 201.
        UICamera.SimulatePress(ball, false);
        Assert.Equal(2, GameMap.rotateMapID);
        Assert.Equal("3/30", Text(Map + "cageLabel"));
        // A drag of +550 back and a release return to map 1, which has no won levels, so its label
        // reads 0/30.
        UICamera.SimulateDrag(ball, new Vector2(550, 0));
        UICamera.SimulatePress(ball, false);
        Assert.Equal(5, Wheel(), 2);
        Assert.Equal(1, GameMap.rotateMapID);
        Assert.Equal("0/30", Text(Map + "cageLabel"));
        // Just below 0 degrees, a drag back toward map 2 still turns the wheel.
        UICamera.SimulateDrag(ball, new Vector2(60, 0));
        UICamera.SimulateDrag(ball, new Vector2(-300, 0));
        Assert.Equal(29, Wheel(), 2);
    }

    [Theory]
    [InlineData(9, 30)]
    [InlineData(14, 67)]
    public void MapOpensTurnedToTheCurrentLevel(int won, int angle)
    {
        // 14 won: 101-112 (109 is special and skipped) and 201, 202: the current level is 203.
        OpenMap(won, 1);
        // Each case wins its levels with one star and checks only the resting angle, with the same
        // two-decimal rounding.
        Assert.Equal(angle, Wheel(), 2);
    }

    [Fact]
    public void ChestGivesTheMapsCharacterThenTheQueuedOnes()
    {
        // Ten won levels at three stars give map 1 exactly the 30 stars the chest needs, as the
        // next assertion confirms.
        UserData ud = OpenMap(10, 3);
        // This character is queued after the map is open. It shows only once the map's own
        // character has been taken with btn_ok, and the queue is empty by then.
        NativeCallBack.charList.Add(PlayerCharacter.CHR_Kazama);
        Assert.Equal(30, ud.GetMapStarsCnt(1));
        TestEnv.Click(Map + "cageSpr");
        Assert.True(Open("Panel_LevelRwd"));
        Assert.True(ud.GetMapRwd(1));
        Assert.False(TestEnv.Find(Map + "bxSlider").activeSelf);
        Assert.Equal(PlayerCharacter.CHR_Himawari, TestEnv.Find(P + "Panel_LevelRwd/body").GetComponent<Body>().chr);
        TestEnv.Click(P + "Panel_LevelRwd/btn_ok");
        Assert.True(ud.FindCharacter(PlayerCharacter.CHR_Himawari).unlockCheck);
        Assert.Equal(PlayerCharacter.CHR_Kazama, TestEnv.Find(P + "Panel_LevelRwd/body").GetComponent<Body>().chr);
        Assert.Empty(NativeCallBack.charList);
        // btn_share closes the panel and still unlocks the queued character.
        TestEnv.Click(P + "Panel_LevelRwd/btn_share");
        Assert.False(Open("Panel_LevelRwd"));
        Assert.True(ud.FindCharacter(PlayerCharacter.CHR_Kazama).unlockCheck);
    }

    [Fact]
    public void ChestShortOfStarsShowsHowManyAreMissing()
    {
        // Four won levels at two stars give map 1 eight stars; level 201's three count for map 2
        // only, so the notice's number is 30 - 8 = 22.
        UserData ud = OpenMap(4, 2, u => u.levelItems[201] = TestEnv.Won(3));
        Assert.Equal(8, ud.GetMapStarsCnt(1));
        TestEnv.Click(Map + "cageSpr");
        Assert.False(ud.GetMapRwd(1));
        Assert.Equal("当前你还差22个星星你就可以获得：", Text(P + "Panel_LevelRwd_Notice/titleLabel"));
    }

    [Fact]
    public void StarFliesToTheChestAfterARun()
    {
        // Started straight on the map with addStar and lastLevelId 110 set, rather than through
        // OpenMap. Ten levels at three stars fill map 1's chest.
        GameMap.hasNoteMap = true;
        UserData ud = TestEnv.StartMenu(u =>
        {
            for (int id = 101; id <= 110; id++)
            {
                u.levelItems[id] = TestEnv.Won(3);
            }
            GameState.S.mainmuenuState = MainMenuState.MAP;
            GameApp.addStar = true;
            GameApp.lastLevelId = 110;
        });
        Assert.Equal(0, Wheel(), 2);
        // Two seconds let the wheel turn from 0 to 37 and the star finish, after which the chest
        // reward panel is open.
        Engine.Run(2f);
        Assert.Equal(37, Wheel(), 2);
        Assert.False(TestEnv.Find(Map + "starObj").activeSelf);
        Assert.True(Open("Panel_LevelRwd"));
        Assert.True(ud.GetMapRwd(1));
    }

    [Fact]
    public void GoldEntranceIsFreeThenTicketsThenTheStore()
    {
        // The first entry is free: btn_in goes straight to the ready panel for level 212.
        UserData ud = OpenMap(0, 0);
        TestEnv.Click(Map + "goldEntranceBtn");
        Assert.Equal("今日还有1次免费进入的机会", Text(P + "Panel_GoldEntrance/label"));
        TestEnv.Click(P + "Panel_GoldEntrance/btn_in");
        Assert.Equal(212, GameApp.levelId);
        Assert.True(Open("Panel_LevelReady"));

        // With the free entry used up and 40 tickets, the entry is paid at the start below: 40 -
        // 20 leaves 20.
        ud = OpenMap(0, 0, u =>
        {
            u.exData.goldEntrance = 0;
            u.baseData.entrainceNum = 40;
        });
        TestEnv.Click(Map + "goldEntranceBtn");
        TestEnv.Click(P + "Panel_GoldEntrance/btn_in");
        Assert.True(Open("Panel_LevelReady"));
        // A second tap during the launch costs nothing more.
        TestEnv.Click(Ready + "startGameBtn");
        TestEnv.Click(Ready + "startGameBtn");
        Assert.Equal(20, ud.baseData.entrainceNum);
        Assert.Single(GameApp.player_deck);

        // 19 tickets are one short of the 20 an entry takes, so btn_in opens Panel_Store_Entrance
        // instead of the ready panel.
        OpenMap(0, 0, u =>
        {
            u.exData.goldEntrance = 0;
            u.baseData.entrainceNum = 19;
        });
        TestEnv.Click(Map + "goldEntranceBtn");
        TestEnv.Click(P + "Panel_GoldEntrance/btn_in");
        Assert.False(Open("Panel_LevelReady"));
        Assert.True(Open("Panel_Store_Entrance"));
    }

    [Fact]
    public void LevelClickRefusesWithoutCrayonsAndWhenLocked()
    {
        // Without crayons, even the open level 101 leads to Panel_Store_Power instead of the ready
        // panel.
        OpenMap(0, 0, u => u.baseData.crayonNum = 0);
        Click(Item(101).gameObject);
        Assert.True(Open("Panel_Store_Power"));
        Assert.False(Open("Panel_LevelReady"));

        // With nothing won, level 105 is locked, and the popup shows the text table's UI_LOCKED
        // entry.
        OpenMap(0, 0);
        Click(Item(105).gameObject);
        Assert.Equal(TextResManager.instance.Get("UI_LOCKED"), Text(P + "Panel_Popup/label"));
        Assert.False(Open("Panel_LevelReady"));
    }

    [Fact]
    public void StarLockedLevelOpensFor10Diamonds()
    {
        // Five won levels at one star put five stars on map 1, short of what level 106 asks. okBtn
        // pays 10 diamonds, leaving 10, and GetUnlimitedLevel then reports 106 open.
        UserData ud = OpenMap(5, 1);
        Click(Item(106).gameObject);
        Assert.Equal("当前地图还差5星才能解锁此关卡,消耗10钻一键解锁", Text(P + "Panel_Popup/label"));
        TestEnv.Click(P + "Panel_Popup/okBtn");
        Assert.Equal(10, ud.baseData.sumDiamondNum);
        Assert.True(ud.baseData.GetUnlimitedLevel(106));
        Assert.True(Open("Panel_LevelReady"));
        Assert.Equal(106, GameApp.levelId);
    }

    [Fact]
    public void SpecialLevelGoesThroughItsEntrance()
    {
        OpenMap(0, 0);
        Click(Item(109).gameObject);
        TestEnv.Click(P + "Panel_Entrance/btn_in");
        Assert.Equal(109, GameApp.levelId);
        Assert.True(Open("Panel_LevelReady"));

        // With the free day entry used and 30 tickets, the label names 30, and all of them are
        // taken at the start: 30 - 30 = 0.
        UserData ud = OpenMap(0, 0, u =>
        {
            u.baseData.freeDayEntrance = 0;
            u.baseData.entrainceNum = 30;
        });
        Click(Item(109).gameObject);
        Assert.Equal("需要花费30张入场券才可以进入", Text(P + "Panel_Entrance/label"));
        TestEnv.Click(P + "Panel_Entrance/btn_in");
        TestEnv.Click(Ready + "startGameBtn");
        Assert.Equal(0, ud.baseData.entrainceNum);
    }

    [Fact]
    public void EndlessUnlockPopupAtLevel6OfMap1()
    {
        // Five won levels reach level 6 of map 1, and with hasNoteMap cleared the endless-unlock
        // popup shows; okBtn closes the map back to the menu.
        UserData ud = OpenMap(5, 1, u => GameMap.hasNoteMap = false);
        Assert.Equal("无尽跑酷模式已解锁！", Text(P + "Panel_Popup/label"));
        Assert.Equal(1, ud.baseData.endlessUnlock);
        TestEnv.Click(P + "Panel_Popup/okBtn");
        Assert.False(Open("Panel_LevelMap"));
        Assert.True(TestEnv.Find("Camera/MainMenuCommon/BASE").activeSelf);
    }

    [Fact]
    public void ReadyPanelBuysItemsWithCoinsAndDiamonds()
    {
        UserData ud = OpenReady(1);
        Assert.Equal("star", TestEnv.Find(Ready + "starSprs2").GetComponent<UISprite>().spriteName);
        // The four slots are clones of the template itemTempObj, which stays hidden.
        Transform parent = TestEnv.Find(Ready + "itemsParentObj").transform;
        List<ItemSlot> slots = new List<ItemSlot>(parent.GetComponentsInChildren<ItemSlot>());
        Assert.Equal(4, slots.Count);
        Assert.False(TestEnv.Find(Ready + "temps/itemTempObj").activeInHierarchy);
        Click(slots.Find(s => s.itemId == 507).transform.Find("buyBtn").gameObject);
        Assert.Equal(200, ud.baseData.coinNum);
        Assert.Equal(1, ud.playerItems[507].count);
        Assert.Equal("1", slots.Find(s => s.itemId == 507).transform.Find("countLabel").GetComponent<UILabel>().text);
        // Diamonds drop to 12 for item 514 and then to 7 for item 512, so 512 costs 5. After that
        // purchase, a lucky level from the lucky table is set and the lucky marker shows.
        Click(slots.Find(s => s.itemId == 514).transform.Find("buyBtn").gameObject);
        Assert.Equal(12, ud.baseData.sumDiamondNum);
        Assert.Equal(1, ud.playerItems[514].count);
        TestEnv.Click(Ready + "itemsParentObj/itemTempObj(Clone)#2/buyBtn");
        Assert.True(Open("Popup_Store_Coin"));
        Click(slots.Find(s => s.itemId == 512).transform.Find("buyBtn").gameObject);
        Assert.Equal(7, ud.baseData.sumDiamondNum);
        Assert.True(LuckyrewardManager.S.dic.ContainsKey(ud.baseData.luckyrwd_level));
        Assert.True(TestEnv.Find(Ready + "lucky").activeSelf);
    }

    [Fact]
    public void ReadyPanelPicksACharacterAndShowsTheQuest()
    {
        // Kazama is unlocked in the prepare step, and after one second chrMaxObj is still hidden.
        UserData ud = OpenReady(0, u => u.FindCharacter(PlayerCharacter.CHR_Kazama).unlockCheck = true);
        Engine.Run(1f);
        Assert.False(TestEnv.Find(Ready + "chrMaxObj").activeSelf);
        TestEnv.Click(Ready + "roleSelBtn");
        // chr_300 leaves the picker open, while chr_200, Kazama, is picked and closes it.
        TestEnv.Click(P + "Panel_LevelCharacters/itemsParent/chr_300");
        Assert.True(Open("Panel_LevelCharacters"));
        TestEnv.Click(P + "Panel_LevelCharacters/itemsParent/chr_200");
        Assert.False(Open("Panel_LevelCharacters"));
        LevelSelChrItem card = TestEnv.Find(Ready + "chrObj2").GetComponent<LevelSelChrItem>();
        Assert.Equal(PlayerCharacter.CHR_Kazama, card.getChr());
        Assert.Equal("body_kazama", TestEnv.Find(Ready + "chrObj2/body/bodySpr").GetComponent<UISprite>().spriteName);
        Assert.Equal("得分  [ffff00]+0.5%[-]", Text(Ready + "addGoldLabel"));
        Engine.Run(1f);
        Assert.True(TestEnv.Find(Ready + "chrMaxObj").activeSelf);
        Assert.True(TestEnv.Find(Ready + "roleRedPoint").GetComponent<UISprite>().enabled);
        ud.baseData.coinNum = 0;
        ud.baseData.sumDiamondNum = 0;
        TestEnv.Click(Ready + "chrMaxObj");
        Engine.Run(1f);
        Assert.Equal(1, ud.FindCharacter(PlayerCharacter.CHR_Kazama).characterLevel);
        Assert.False(TestEnv.Find(Ready + "roleRedPoint").GetComponent<UISprite>().enabled);
        TestEnv.Click(Ready + "questBtn");
        Assert.Equal("收集20个金币", Text(P + "Game_Quest/questLabels2"));
        // The picture download fails (no file in the www root): the connection label shows.
        TestEnv.Click(Ready + "roleSelBtn");
        TestEnv.Click(P + "Panel_LevelCharacters/itemsParent/chr_100/infoBtn");
        Engine.Run(0.2f);
        Assert.True(TestEnv.Find(P + "Panel_CharacterInfo/rotateSpr").GetComponent<UISprite>().enabled);
        Assert.False(TestEnv.Find(P + "Panel_CharacterInfo/view").activeSelf);
        Assert.True(TestEnv.Find(P + "Panel_CharacterInfo/connectLabel").GetComponent<UILabel>().enabled);
    }

    [Fact]
    public void StartIsRefusedWithoutCrayonsAndRunsWithThem()
    {
        // With no crayons, three seconds after the start tap the store is open and the scene is
        // still MainMenu.
        UserData ud = OpenReady(0);
        ud.baseData.crayonNum = 0;
        TestEnv.Click(Ready + "startGameBtn");
        Engine.Run(3f);
        Assert.True(Open("Panel_Store_Power"));
        Assert.Equal("MainMenu", Application.loadedLevelName);

        // A lucky reward drawn before is granted at the start.
        ud = OpenReady(0, u => u.baseData.luckyrwd_level = 2);
        TestEnv.Click(Ready + "startGameBtn");
        Engine.Run(3f);
        Assert.Equal("Main", Application.loadedLevelName);
        Assert.Equal(4, ud.baseData.crayonNum);
        Assert.Equal(0, ud.baseData.luckyrwd_level);
        // The granted item is the one keyed by the quality of lucky table entry 2.
        Assert.Equal(1, ud.playerItems[LuckyrewardManager.S.dic[2].quality].count);
        Assert.Single(GameApp.player_deck);
    }

    [Fact]
    public void EndlessPickFillsTheMenusSelectedSlot()
    {
        // After five won levels, closing the map returns to the menu, where endlessBtn and the
        // first slot, chrItems0, open the picker.
        OpenMap(5, 1, u => { u.FindCharacter(PlayerCharacter.CHR_Kazama).unlockCheck = true; });
        TestEnv.Click("Camera/MainMenuCommon/closeBtn");
        Assert.False(Open("Panel_LevelMap"));
        Assert.True(TestEnv.Find("Camera/MainMenuCommon/BASE").activeSelf);
        TestEnv.Click("Camera/MainMenuCommon/BASE/endlessBtn");
        TestEnv.Click(P + "Panel_Main/chrItems0");
        TestEnv.Click(P + "Panel_LevelCharacters/itemsParent/chr_200");
        Assert.Equal(PlayerCharacter.CHR_Kazama, GameApp.player_deck[0].chr);
        UISprite body = TestEnv.Find(P + "Panel_Main/chrItems0/body/bodySpr").GetComponent<UISprite>();
        Assert.Equal("body_kazama", body.spriteName);
    }
}
