/*
 * Drives the main menu through xUnit tests that click scene objects by path, advance time with
 * Engine.Run or Engine.Step, and assert on saved UserData fields, open panels and label texts.
 * Each test starts the menu through TestEnv.StartMenu, most with a callback that sets user data
 * before the menu reads it. Base, Panels and M are the shared path prefixes, and the Endless
 * helper adds the step into Panel_Main. Static game state such as TutorialUI.tStep, the GameMap
 * fields and the ShowFPS timers is set directly by the tests that depend on it.
 */
using System;
using UnityEngine;
using Xunit;

public class MainMenuTests
{
    /// <summary>
    /// Prefix of the base screen's buttons; Panels below prefixes every panel, so Panels plus a
    /// panel name plus a child name gives a clickable path.
    /// </summary>
    const string Base = "Camera/MainMenuCommon/BASE/";
    const string Panels = "Camera/PanelManager/";

    /// <summary>
    /// Day 1 pays 500 coins and day 7 pays 20 diamonds; each case also checks that the sign cannot
    /// pop up twice on the same day.
    /// </summary>
    [Theory]
    [InlineData(1, 500, 0)]
    [InlineData(7, 0, 20)]
    public void DailySignGivesTheDaysRewardOnce(int day, int coins, int diamonds)
    {
        UserData ud = TestEnv.StartMenu(u =>
        {
            u.baseData.loginDay = day;
            // A hasSigned of 0 is what makes Panel_Sign open as the menu starts.
            u.baseData.hasSigned = 0;
        });
        int c = ud.baseData.coinNum, d = ud.baseData.sumDiamondNum;
        Assert.True(TestEnv.IsOpen("Panel_Sign"));
        // The items are numbered from zero, so day 1 is items0 and day 7 is items6.
        GameObject today = TestEnv.Find(Panels + "Panel_Sign/items" + (day - 1) + "/spr");
        Assert.Equal("iconBg", today.GetComponent<UISprite>().spriteName);
        TestEnv.Click(Panels + "Panel_Sign/inBtn");
        Assert.Equal(c + coins, ud.baseData.coinNum);
        Assert.Equal(d + diamonds, ud.baseData.sumDiamondNum);
        Assert.Equal(1, ud.baseData.hasSigned);

        // With hasSigned now 1, a reload of the menu must leave the sign panel closed.
        Application.LoadLevel("MainMenu");
        Engine.Run(0.2f);
        Assert.False(TestEnv.IsOpen("Panel_Sign"));

        // A restart keeps the sign; on a new day the title offers the next day's sign.
        Engine.Reset();
        // The instance is read again after the reset, so the asserts check the values that
        // outlived it.
        ud = UserData.Instance;
        Assert.Equal(1, ud.baseData.hasSigned);
        Assert.Equal(c + coins, ud.baseData.coinNum);
        // A stored lastDay that differs from today makes the title scene treat the start as a new
        // day.
        ud.baseData.lastDay = "2026-03-01";
        Application.LoadLevel("Title");
        Engine.Run(2.5f);
        Assert.True(TestEnv.IsOpen("Panel_Sign"));
        // The day wraps at 7: day 1 becomes 2, and day 7 becomes 7 % 7 + 1 = 1.
        Assert.Equal(day % 7 + 1, ud.baseData.loginDay);
    }

    [Fact]
    public void StarterGiftIsGrantedOnce()
    {
        UserData ud = TestEnv.StartMenu(u => { u.exData2.isGetBasicGift = false; });
        int dia = ud.baseData.sumDiamondNum;
        Assert.True(TestEnv.IsOpen("Panel_BasicRwd"));
        TestEnv.Click(Panels + "Panel_BasicRwd/okBtn");
        Assert.Equal(dia + 100, ud.baseData.sumDiamondNum);
        // The count is compared with 10 exactly, not with a difference, so the starter data is
        // expected to hold none of item 507.
        Assert.Equal(10, ud.playerItems[507].count);
        Assert.True(ud.exData2.isGetBasicGift);
        Application.LoadLevel("MainMenu");
        Engine.Run(0.5f);
        Assert.False(TestEnv.IsOpen("Panel_BasicRwd"));
    }

    [Fact]
    public void SingleTaskThenRandomAndRefreshRules()
    {
        UserData ud = TestEnv.StartMenu(u => { u.exData.taskProgress = 1; });
        TestEnv.Click(Base + "taskBtn");
        // A taskProgress of 1 selects the single task list, and its entry 1 fills the label.
        Assert.Equal(SingletaskManager.S.dic[1].description, TestEnv.Text(Panels + "Panel_TASK/descLabel"));
        int coins = ud.baseData.coinNum;
        // In single-task mode a refresh neither moves the task nor spends coins.
        TestEnv.Click(Panels + "Panel_TASK/refreshBtn");
        Assert.Equal(1, ud.exData.taskProgress);
        Assert.Equal(coins, ud.baseData.coinNum);

        // One past the last single task, which switches TaskMgr to RANDOM mode.
        int past = SingletaskManager.S.dic.Count + 1;
        ud = TestEnv.StartMenu(u =>
        {
            u.exData.taskProgress = past;
            u.baseData.coinNum = 999;
        });
        Assert.Equal(TaskMgr.TaskMode.RANDOM, TaskMgr.S.taskMode);
        TestEnv.Click(Base + "taskBtn");
        TestEnv.Click(Panels + "Panel_TASK/refreshBtn");
        Assert.Equal(past, ud.exData.taskProgress);
        // With 999 coins the refresh is refused and changes nothing.
        Assert.Equal(999, ud.baseData.coinNum);
        ud.baseData.coinNum = 1000;
        TestEnv.Click(Panels + "Panel_TASK/refreshBtn");
        Assert.Equal(past + 1, ud.exData.taskProgress);
        // With 1000 coins the refresh spends all 1000 and moves progress on by one: 1000 - 1000 =
        // 0.
        Assert.Equal(0, ud.baseData.coinNum);
    }

    [Fact]
    public void DoneTaskRewardMovesToTheNextTask()
    {
        UserData ud = TestEnv.StartMenu(u =>
        {
            u.exData.taskProgress = 1;
            // A done count of 1 on task 1 opens Panel_TaskRwd at start; its ok button pays 500
            // coins, clears the count and moves to task 2.
            u.exData.taskDoneCnt = 1;
        });
        int coins = ud.baseData.coinNum;
        Assert.True(TestEnv.IsOpen("Panel_TaskRwd"));
        TestEnv.Click(Panels + "Panel_TaskRwd/okBtn");
        Assert.Equal(coins + 500, ud.baseData.coinNum);
        Assert.Equal(2, ud.exData.taskProgress);
        Assert.Equal(0, ud.exData.taskDoneCnt);
        Assert.Equal(SingletaskManager.S.dic[2].description, TestEnv.Text(Panels + "Panel_TASK/descLabel"));

        // Task 6 asks for 10 stars on map 1: exactly 10 do it.
        TestEnv.StartMenu(u =>
        {
            u.exData.taskProgress = 6;
            // Three levels at 3 stars plus one at 1 gives 3 + 3 + 3 + 1 = 10.
            u.levelItems[101] = u.levelItems[102] = u.levelItems[103] = TestEnv.Won(3);
            u.levelItems[104] = TestEnv.Won(1);
        });
        Assert.True(TestEnv.IsOpen("Panel_TaskRwd"));
    }

    [Fact]
    public void UITutorForwardsAPointerTapToTheButton()
    {
        // tStep is static, so it is set before the menu starts; a uiTutorialProgress of 0 then
        // opens the tutorial panel.
        TutorialUI.tStep = 1;
        TestEnv.StartMenu(u => { u.baseData.uiTutorialProgress = 0; });
        Assert.True(TestEnv.IsOpen("Panel_Tutorial"));
        TestEnv.Click(Panels + "Panel_Tutorial/backBg");
        // The step only moves to 2 once the 1.2 seconds have run.
        Engine.Run(1.2f);
        Assert.Equal(2, TutorialUI.tStep);
        TestEnv.Click(Panels + "Panel_Tutorial/backBg");
        Assert.Equal(TutorialUI.TutorState.POINT, TutorialUI.S.state);

        // In the POINT state a tap counts only at the pointer's position: the first position
        // leaves the map closed, the second opens it, sets LevelModel and moves tStep to 3.
        Input.mousePosition = new Vector3(568, 320, 0);
        TestEnv.Click(Panels + "Panel_Tutorial/backBg");
        Assert.False(TestEnv.IsOpen("Panel_LevelMap"));
        Input.mousePosition = new Vector3(268, 170, 0);
        TestEnv.Click(Panels + "Panel_Tutorial/backBg");
        Assert.True(TestEnv.IsOpen("Panel_LevelMap"));
        Assert.Equal(GameMode.LevelModel, GameApp.gameMode);
        Assert.Equal(3, TutorialUI.tStep);
    }

    [Fact]
    public void BackWalksReadyToMapAndCharsOrEndlessToTheBaseWithTheTaskTip()
    {
        // These static map fields must be set before StartMenu so the menu reads them as it
        // builds.
        GameMap.rotateMapID = 1;
        GameMap.hasNoteMap = true;
        TestEnv.StartMenu(u =>
        {
            u.baseData.endlessUnlock = 1;
            u.exData1.isLevelStartFirst = u.exData1.isChrSelectFirst_level = false;
        });
        GameObject tip = TestEnv.Find("Camera/MainMenuCommon/taskTip");
        // The task tip shows at start and is hidden within 3 seconds; back on the base screen it
        // shows again and is hidden within 1.7 seconds.
        Assert.True(tip.activeSelf);
        Engine.Run(3f);
        Assert.False(tip.activeSelf);
        const string back = "Camera/MainMenuCommon/closeBtn";
        // The close button stays hidden while only the base screen shows.
        Assert.False(TestEnv.Find(back).activeSelf);
        TestEnv.Click(Base + "endlessBtn");
        Assert.True(TestEnv.IsOpen("Panel_Main"));
        TestEnv.Click(back);
        Assert.False(TestEnv.IsOpen("Panel_Main"));
        Assert.True(TestEnv.Find("Camera/MainMenuCommon/BASE").activeSelf);
        Assert.True(tip.activeSelf);
        Engine.Run(1.7f);
        Assert.False(tip.activeSelf);
        TestEnv.Click(Base + "mapBtn");
        // The map's items are searched by levelid, and only level 101's item is clicked, which
        // opens Panel_LevelReady.
        foreach (MapItem m in TestEnv.Find(Panels + "Panel_LevelMap").transform.GetComponentsInChildren<MapItem>())
        {
            if (m.levelid == 101)
            {
                UICamera.SimulateClick(m.gameObject);
            }
        }
        Engine.Run(0.2f);
        TestEnv.Click(Panels + "Panel_LevelReady/roleSelBtn");
        Assert.True(TestEnv.IsOpen("Panel_LevelCharacters"));
        // Each back click closes only the topmost panel: characters, then ready, then map, then
        // the base screen shows again.
        TestEnv.Click(back);
        Assert.False(TestEnv.IsOpen("Panel_LevelCharacters"));
        Assert.True(TestEnv.IsOpen("Panel_LevelReady"));
        TestEnv.Click(back);
        Assert.False(TestEnv.IsOpen("Panel_LevelReady"));
        Assert.True(TestEnv.IsOpen("Panel_LevelMap"));
        TestEnv.Click(back);
        Assert.False(TestEnv.IsOpen("Panel_LevelMap"));
        Assert.True(TestEnv.Find("Camera/MainMenuCommon/BASE").activeSelf);
    }

    /// <summary>
    /// Task 2 opens Panel_LevelReady, task 3 opens Panel_Main and task 5 opens Panel_Active.
    /// </summary>
    [Theory]
    [InlineData(2, "Panel_LevelReady")]
    [InlineData(3, "Panel_Main")]
    [InlineData(5, "Panel_Active")]
    public void TaskGoOpensTheTasksScreen(int task, string panel)
    {
        TestEnv.StartMenu(u =>
        {
            u.exData.taskProgress = task;
            // Level 103 is won with one star in every case.
            u.levelItems[103] = TestEnv.Won(1);
        });
        TestEnv.Click(Base + "taskBtn");
        TestEnv.Click(Panels + "Panel_TASK/goBtn");
        Assert.True(TestEnv.IsOpen(panel));
        // Go also closes the task panel behind the screen it opens.
        Assert.False(TestEnv.IsOpen("Panel_TASK"));
    }

    [Fact]
    public void CharacterTaskCountsOwnershipAndItsListKeepsAPick()
    {
        TestEnv.StartMenu(u =>
        {
            u.exData.taskProgress = 7;
            u.FindCharacter(PlayerCharacter.CHR_Bochan).unlockCheck = true;
        });
        TestEnv.Click(Base + "taskBtn");
        // With Bochan's unlockCheck set before the menu starts, the slider still reads 0/1.
        Assert.Equal("0/1", TestEnv.Text(Panels + "Panel_TASK/taskslider"));
        TestEnv.Click(Panels + "Panel_TASK/goBtn");
        // chr_500 in the list stands for CHR_Bochan: picking it closes the list and sets
        // LevelReadyUI.selectChr to it.
        TestEnv.Click(Panels + "Panel_LevelCharacters/itemsParent/chr_500");
        Assert.False(TestEnv.IsOpen("Panel_LevelCharacters"));
        Assert.Equal(PlayerCharacter.CHR_Bochan, LevelReadyUI.selectChr);
    }

    [Fact]
    public void LimitedOffersOpenTheirPanelsSellUnpaidAndCountDown()
    {
        const string L = "Camera/LimitTimePayUI/";
        UserData ud = TestEnv.StartMenu();
        int dia = ud.baseData.sumDiamondNum;
        // At start neither timer shows any text.
        Assert.Equal("", TestEnv.Text("Camera/MainMenuCommon/timeLabel"));
        ud.baseData.crayonNum = 4;
        ShowFPS.leftTime = 61;
        // 3661 seconds shows as 01:01:01 (1 h, 1 min, 1 s) and 61 seconds as 01:01; 1.1 seconds
        // later each has dropped by one second.
        ShowFPS.limitPayLeftTime = 3661;
        Engine.Step(TestEnv.Frame);
        Assert.Equal("01:01:01", TestEnv.Text(L + "timeLabel"));
        Assert.Equal("01:01", TestEnv.Text("Camera/MainMenuCommon/timeLabel"));
        Engine.Run(1.1f);
        Assert.Equal("01:01:00", TestEnv.Text(L + "timeLabel"));
        Assert.Equal("01:00", TestEnv.Text("Camera/MainMenuCommon/timeLabel"));
        // One second left runs out within 1.1 seconds: crayons go from 4 to 5 and the label is
        // emptied.
        ShowFPS.leftTime = 1;
        Engine.Run(1.1f);
        Assert.Equal(5, ud.baseData.crayonNum);
        Assert.Equal("", TestEnv.Text("Camera/MainMenuCommon/timeLabel"));
        Assert.False(TestEnv.Find(L + "limitGiftBtn2").activeSelf);
        TestEnv.Click(L + "limitGiftBtn1");
        TestEnv.Click(Panels + "Panel_timegift/buyBtn");
        Engine.Run(0.2f);
        // A limitPayType of 2 swaps the offer buttons after one frame: Btn1 hides and Btn2 shows.
        ud.exData1.limitPayType = 2;
        Engine.Step(TestEnv.Frame);
        Assert.False(TestEnv.Find(L + "limitGiftBtn1").activeSelf);
        TestEnv.Click(L + "limitGiftBtn2");
        Assert.True(TestEnv.IsOpen("Panel_CharGift"));
        TestEnv.Click(Panels + "Panel_CharGift/buyBtn");
        Engine.Run(0.2f);
        // After both buy clicks the panels close, no reward panel opens, the diamonds stay
        // unchanged and getChrGift stays 0.
        Assert.False(TestEnv.IsOpen("Panel_timegift") || TestEnv.IsOpen("Panel_CharGift"));
        Assert.False(TestEnv.IsOpen("Panel_LevelRwd"));
        Assert.Equal(dia, ud.baseData.sumDiamondNum);
        Assert.Equal(0, ud.exData1.getChrGift);
    }

    [Fact]
    public void HeldDiamondButtonAddsDiamondsAndOnlyAndroidPayShows()
    {
        UserData ud = TestEnv.StartMenu();
        int dia = ud.baseData.sumDiamondNum;
        GameObject btn = TestEnv.Find(Base + "diaBtn");
        // Two presses, of 2 and 3.2 seconds, add 300 diamonds in all.
        foreach (float hold in new float[] { 2f, 3.2f })
        {
            UICamera.SimulatePress(btn, true);
            Engine.Run(hold);
            UICamera.SimulatePress(btn, false);
        }
        Assert.Equal(dia + 300, ud.baseData.sumDiamondNum);
        // Of the two pay buttons, only the android one is active.
        Assert.True(TestEnv.Find(Base + "payBtns/androidObj").activeSelf);
        Assert.False(TestEnv.Find(Base + "payBtns/iosObj").activeSelf);
    }

    const string M = Panels + "Panel_Main/";

    /// <summary>
    /// Sets endless unlock and 200 diamonds first, then runs prepare, so prepare can change those
    /// values (the lock test sets 10); then opens Panel_Main with the endless button.
    /// </summary>
    static UserData Endless(Action<UserData> prepare = null)
    {
        UserData ud = TestEnv.StartMenu(u =>
        {
            u.baseData.endlessUnlock = 1;
            u.baseData.sumDiamondNum = 200;
            if (prepare != null)
            {
                prepare(u);
            }
        });
        TestEnv.Click(Base + "endlessBtn");
        return ud;
    }

    [Fact]
    public void ReadyMenuBackSlidesBackAndStartRunsAnEndlessRun()
    {
        UserData ud = Endless();
        TestEnv.Click(M + "nextBtn");
        // nextBtn brings the ready menu to the origin; back slides it out to x 1136 within 1.5
        // seconds and returns the menu state to CHR.
        Assert.Equal(Vector3.zero, TestEnv.Find(M + "readyMenu").transform.localPosition);
        TestEnv.Click(M + "readyMenu/backBtn");
        Engine.Run(1.5f);
        Assert.Equal(1136f, TestEnv.Find(M + "readyMenu").transform.localPosition.x);
        Assert.Equal(MainMenu.MenuState.CHR, TestEnv.Find(Panels + "Panel_Main").GetComponent<MainMenu>().menuState);
        int crayons = ud.baseData.crayonNum;
        TestEnv.Click(M + "nextBtn");
        TestEnv.Click(M + "readyMenu/BtnStart");
        Engine.Run(0.2f);
        Assert.Equal("Main", Application.loadedLevelName);
        Assert.Equal(GameMode.EndlessMode, GameApp.gameMode);
        // Start loads scene Main in endless mode and spends one crayon.
        Assert.Equal(crayons - 1, ud.baseData.crayonNum);
    }

    [Fact]
    public void SlotPopupEditsTheDeckThenSwapsTheLeader()
    {
        Endless(u =>
        {
            u.FindCharacter(PlayerCharacter.CHR_Kazama).unlockCheck = true;
            u.FindCharacter(PlayerCharacter.CHR_Bochan).unlockCheck = true;
            // Level 3 for Bochan is what chrStatus shows later as LV.3.
            u.FindCharacter(PlayerCharacter.CHR_Bochan).SetLv(3);
        });
        const string list = Panels + "Panel_LevelCharacters/itemsParent/chr_";
        TestEnv.Click(M + "editBtn");
        TestEnv.Click(M + "chrItems0");
        // Picking ids 200, 500 and 100 from slot 0 fills the deck in that order: Kazama, Bochan,
        // CHR_DEFAULT.
        foreach (int chr in new int[] { 200, 500, 100 })
        {
            TestEnv.Click(list + chr);
        }
        PlayerCharacter[] deck = { PlayerCharacter.CHR_Kazama, PlayerCharacter.CHR_Bochan,
            PlayerCharacter.CHR_DEFAULT };
        Assert.Equal(deck, GameApp.player_deck.ConvertAll(d => d.chr));
        Assert.False(TestEnv.IsOpen("Panel_LevelCharacters"));
        // In leader mode, picking Bochan for slot 0 swaps the two: Bochan moves to index 0 and
        // Kazama to index 1.
        TestEnv.Click(M + "leaderBtn");
        TestEnv.Click(M + "chrItems0");
        TestEnv.Click(list + 500);
        Assert.Equal(PlayerCharacter.CHR_Bochan, GameApp.player_deck[0].chr);
        Assert.Equal(PlayerCharacter.CHR_Kazama, GameApp.player_deck[1].chr);
        Assert.False(TestEnv.Find(M + "slotPopup/win").activeSelf);
        Assert.StartsWith("LV.3", TestEnv.Text(M + "chrStatus"));
        Assert.Equal(PopupChrStatusView.lv_coin.ToString(), TestEnv.Text(M + "chrStatus/txtLvCoin"));
    }

    [Fact]
    public void SkillAndActionTogglesSwitch()
    {
        Endless();
        // Each click on skillToggle flips whether this animator's renderer is enabled.
        Renderer ani = TestEnv.Find(M + "skillToggle/ani").GetComponent<tk2dSpriteAnimator>().renderer;
        TestEnv.Click(M + "skillToggle");
        Assert.True(ani.enabled);
        TestEnv.Click(M + "skillToggle");
        Assert.False(ani.enabled);
        TestEnv.Click(M + "actionCheck1");
        Engine.Run(0.1f);
        // Within 0.1 seconds the chosen check fades in to alpha 1 and the other fades out to 0.
        Assert.Equal(0f, TestEnv.Find(M + "actionCheck0").GetComponent<UISprite>().alpha);
        Assert.Equal(1f, TestEnv.Find(M + "actionCheck1").GetComponent<UISprite>().alpha);
    }

    [Fact]
    public void LockUIUnlocksASlotForDiamondsOrRefuses()
    {
        UserData ud = Endless(u => u.baseData.sumDiamondNum = 10);
        TestEnv.Click(M + "chrItems1/lockUI/lockBtn");
        // 10 diamonds are refused: the slot stays locked and the diamond store opens.
        Assert.False(ud.baseData.GetSlotUnlock(1));
        Assert.True(TestEnv.IsOpen("Popup_Store_Diamond"));
        ud.baseData.sumDiamondNum = 30;
        TestEnv.Click(M + "chrItems1/lockUI/lockBtn");
        Assert.True(ud.baseData.GetSlotUnlock(1));
        // With 30 diamonds the unlock goes through and leaves 10, so it costs 20.
        Assert.Equal(10, ud.baseData.sumDiamondNum);
        Assert.False(TestEnv.Find(M + "chrItems1/lockUI").activeSelf);
        Assert.True(TestEnv.Find(M + "lockEff").activeSelf);
    }

    [Fact]
    public void LuckyPocketDrawsAnUnownedRewardAndFliesIt()
    {
        UserData ud = Endless(u =>
        {
            u.FindCharacter(PlayerCharacter.CHR_Kazama).unlockCheck = true;
            u.FindCharacter(PlayerCharacter.CHR_Bochan).unlockCheck = true;
        });
        TestEnv.Click(M + "nextBtn");
        UISprite fly = TestEnv.Find(M + "flyLucky").GetComponent<UISprite>();
        // Thirty draws with Kazama and Bochan unlocked; no draw gives a reward of kind 3, and each
        // draw's desc fills the lucky label.
        for (int i = 0; i < 30; i++)
        {
            TestEnv.Click(M + "readyMenu/itemsParentObj/item_512/buyBtn");
            LuckyrewardModel m = LuckyrewardManager.S.dic[ud.baseData.luckyrwd_endless];
            Assert.NotEqual(3, m.kind);
            Assert.Equal(m.desc, TestEnv.Text(M + "lucky/label"));
        }
        Assert.True(fly.enabled);
        Engine.Run(0.5f);
        Assert.False(fly.enabled);
        // The thirty draws take 150 of the helper's 200 diamonds.
        Assert.Equal(50, ud.baseData.sumDiamondNum);
    }
}
