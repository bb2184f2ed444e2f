using UnityEngine;
using Xunit;

// Runs (scene Main) of the game's levels from their start; x is the x of the level's layout.
public class RunTests
{
    static string Life()
    {
        return TestEnv.Text("PlayUI/lifeLabel");
    }

    [Fact]
    public void LevelIsWonAtTheTerminal()
    {
        TestEnv.StartRun(101, PlayerCharacter.CHR_DEFAULT);
        PlayCharacterFSM player = GlobalObjects.GameMain.playFSM;
        // The start flag: the player poses while the level's missions show.
        Engine.Run(0.5f);
        Assert.Equal(PlayCharacterFSM.PlayState.FadeIN, player.state);
        Assert.Equal("收集20个金币", TestEnv.Text("PlayUI/Game_Quest(Clone)/questLabels2"));
        Engine.Run(3f);
        Assert.Equal(PlayCharacterFSM.PlayState.Run, player.state);
        Assert.Null(Engine.Find("PlayUI/Game_Quest(Clone)"));
        // Ten coins of 10, twelve more, a jump through the candy group (3 x 100 and its bonus 300)
        // and SCORE3_1 (300).
        TestEnv.RunTo(1640f);
        TestEnv.Press("jumpBtn");
        TestEnv.RunTo(2100f);
        Assert.Equal("22", TestEnv.Text("PlayUI/coinLabel"));
        Assert.True(TestEnv.Find("SoundManager").GetComponent<AudioSource>().isPlaying);
        Assert.Equal("1120", TestEnv.Text("PlayUI/scoreLabel"));
        // The magnet taken at 3100 pulls SCORE10_1 (1000) down from y 250 at x 3700.
        TestEnv.RunTo(3500f);
        Assert.Equal("2320", TestEnv.Text("PlayUI/scoreLabel"));
        // The triple barrier taken at x 950 stops the enemy and trap hits at 2250, 3650 and
        // 5050; the trap at 6450 costs a life.
        TestEnv.RunTo(6300f);
        Assert.Equal("3", Life());
        TestEnv.RunTo(7000f);
        Assert.Equal("2", Life());
        int coin = GlobalObjects.GamePlayer.coin;
        TestEnv.RunTo(float.MaxValue);
        Engine.Run(0.5f);
        Assert.True(TestEnv.IsOpen("Panel_LevelMap"));
        LevelData ld = UserData.Instance.levelItems[101];
        Assert.Equal(1, ld.star1);
        Assert.Equal(0, ld.star2);
        Assert.Equal(1, ld.star3);
        Assert.True(GameApp.addStar);
        Assert.Equal(101, GameApp.lastLevelId);
        Assert.Equal(1000 + coin, UserData.Instance.baseData.coinNum);
    }

    [Fact]
    public void TrapsEnemiesAndItemsOnTheWay()
    {
        TestEnv.StartRun(102, PlayerCharacter.CHR_DEFAULT);
        Transform player = GlobalObjects.GameMain.playFSM.transform;
        // The trap at 2000 costs a life.
        TestEnv.RunTo(2100f);
        Assert.Equal("2", Life());
        // The hammer at 2550 fills the hole at 2800.
        TestEnv.RunTo(2880f);
        Assert.Equal(Stage.GROUND_Y, player.position.y);
        // A jump onto the enemy at 3300 stomps it: the player bounces up unhurt.
        TestEnv.RunTo(3050f);
        TestEnv.Press("jumpBtn");
        TestEnv.RunTo(3400f);
        Assert.True(player.position.y > 150f);
        Assert.Equal("2", Life());
        // ENEMY9 at 5000, hit from below, drops the jumping player back.
        TestEnv.RunTo(4930f);
        TestEnv.Press("jumpBtn");
        Engine.Run(0.3f);
        Assert.Equal(Stage.GROUND_Y, player.position.y);
        // Over the hole at 5900; the robo at 6600 makes the trap at 8400 harmless.
        TestEnv.RunTo(5840f);
        TestEnv.Press("jumpBtn");
        TestEnv.RunTo(8500f);
        Assert.Equal("2", Life());
    }

    [Fact]
    public void AHoleEndsTheRunLost()
    {
        // No button pressed: the player falls into the hole at 2850.
        TestEnv.StartRun(201, PlayerCharacter.CHR_DEFAULT);
        TestEnv.RunTo(float.MaxValue);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.False(UserData.Instance.levelItems.ContainsKey(201));
        Assert.False(GameApp.addStar);
        Assert.Equal(201, GameApp.lastLevelId);
    }

    [Fact]
    public void TheLevelsLettersStartTheFever()
    {
        TestEnv.StartRun(102, PlayerCharacter.CHR_DEFAULT);
        Transform player = GlobalObjects.GameMain.playFSM.transform;
        // LETTERS at 3100 is half of the level's set; LETTERH at 5650 completes it.
        TestEnv.RunTo(2990f);
        TestEnv.Press("jumpBtn");
        TestEnv.RunTo(3200f);
        Assert.Null(player.Find("eff_feverlight"));
        TestEnv.RunTo(5540f);
        TestEnv.Press("jumpBtn");
        TestEnv.RunTo(5700f);
        Assert.NotNull(player.Find("eff_feverlight"));
    }

    [Fact]
    public void EndlessRunWarpsAndEndsInTheEndlessMenu()
    {
        TestEnv.StartRun(101, PlayerCharacter.CHR_DEFAULT, GameMode.EndlessMode);
        UserData.Instance.baseData.endlessUnlock = 1;
        PlayCharacterFSM player = GlobalObjects.GameMain.playFSM;
        // The space warp at x 2700 hides the player while the stage races by, and fills the hole.
        TestEnv.RunTo(2800f);
        Assert.False(player.renderer.enabled);
        TestEnv.RunTo(6000f);
        Assert.True(player.renderer.enabled);
        // The trap at 2000 costs a life; the barrier taken at 6000 stops the trap at 6250.
        TestEnv.RunTo(6300f);
        Assert.Equal("2", Life());
        TestEnv.RunTo(float.MaxValue);
        Engine.Run(0.5f);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.True(TestEnv.IsOpen("Panel_Main"));
    }

    [Fact]
    public void TutorialRunStopsAtEachPointAndEnds()
    {
        TestEnv.Start(null);
        GameApp.isTutor = true;
        Application.LoadLevel("Main");
        Engine.Step(TestEnv.Frame);
        UILabel text = TestEnv.Find("PlayUI/TutorialTexts/text").GetComponent<UILabel>();
        PlayCharacterFSM fsm = GlobalObjects.GameMain.playFSM;
        // The button each step asks for (null: a tap on the text); neither the other button nor a
        // tap on a button's step goes on.
        string[] asked = { "jumpBtn", "jumpBtn", "jumpBtn", "actionBtn", null };
        int stops = 0;
        for (int i = 0; i < 1800 && Application.loadedLevelName == "Main"; i++)
        {
            Engine.Step(TestEnv.Frame);
            if (GameApp.isPaused())
            {
                Assert.False(GamePlay.scroll);
                Assert.True(text.enabled);
                Engine.Run(1f);
                string other = asked[stops] == "jumpBtn" ? "actionBtn" : "jumpBtn";
                UICamera.SimulatePress(TestEnv.Find("PlayUI/" + other), true);
                if (asked[stops] != null)
                {
                    TestEnv.Click("PlayUI/TutorialTexts");
                }
                Assert.True(GameApp.isPaused());
                if (asked[stops] != null)
                {
                    UICamera.SimulatePress(TestEnv.Find("PlayUI/" + asked[stops]), true);
                }
                else
                {
                    TestEnv.Click("PlayUI/TutorialTexts");
                }
                Assert.False(text.enabled);
                Assert.True(GamePlay.scroll);
                stops++;
            }
        }
        Assert.Equal(5, stops);
        Assert.Equal(3, fsm.life);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        // The UI tutorial goes on over the level map.
        Assert.Equal(MainMenuState.MAP, GameState.S.mainmuenuState);
        Assert.Equal(1, UserData.Instance.baseData.tutorialProgress);
    }
}
