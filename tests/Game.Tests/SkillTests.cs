using UnityEngine;
using Xunit;

// Each character's skill (PlayUI/actionBtn) in a run of a level from its start; x is the x of the
// level's layout.
public class SkillTests
{
    PlayCharacterFSM player;
    tk2dSpriteAnimator ani;

    void Begin(int level, PlayerCharacter chr)
    {
        TestEnv.StartRun(level, chr);
        player = GlobalObjects.GameMain.playFSM;
        ani = player.GetComponent<tk2dSpriteAnimator>();
    }

    static string Text(string label)
    {
        return TestEnv.Text("PlayUI/" + label);
    }

    static void Action(bool down)
    {
        UICamera.SimulatePress(TestEnv.Find("PlayUI/actionBtn"), down);
    }

    [Fact]
    public void ShinChanMagnetLastsItsScaledTimeAndAKillSpraysCoins()
    {
        Begin(101, PlayerCharacter.CHR_DEFAULT);
        // Skill level 11 makes skillmax 10 s last 11 s.
        UserData.Instance.FindCharacter(PlayerCharacter.CHR_DEFAULT).skillLevel = 11;
        TestEnv.RunTo(400f);
        TestEnv.Press("actionBtn");
        float start = Time.time;
        // The magnet brings in the candy group from y 250 with its bonus.
        TestEnv.RunTo(1900f);
        Assert.Equal("1120", Text("scoreLabel"));
        // The enemy at 2250 dies to the skill and sprays coins, which the magnet brings in.
        TestEnv.RunTo(2260f);
        int n = GameObject.Find("Bonus Coins").transform.childCount;
        Assert.True(n == 12 || n == 16);
        Engine.Run(1f);
        Assert.Null(GameObject.Find("Bonus Coins"));
        Engine.Run(start + 10.8f - Time.time);
        Assert.False(ani.IsPlaying("attack_type0_return"));
        Engine.Run(0.4f);
        Assert.True(ani.IsPlaying("attack_type0_return"));
        Engine.Run(1f);
        Assert.True(ani.IsPlaying("Run"));
    }

    [Fact]
    public void MusasabiStrikesTheTrapInTheAir()
    {
        // The scroll stops and the trap at 2000 is struck from the air.
        Begin(102, PlayerCharacter.CHR_Shin_Musasabi);
        TestEnv.RunTo(1930f);
        TestEnv.Press("jumpBtn");
        Engine.Step(TestEnv.Frame);
        TestEnv.Press("actionBtn");
        Assert.NotNull(GameObject.Find("Bonus Coins"));
        float x = GlobalObjects.GameStage.transform.position.x;
        Engine.Run(0.3f);
        Assert.Equal(x, GlobalObjects.GameStage.transform.position.x);
        // The run goes on when the skill's clip ends.
        TestEnv.RunTo(2100f);
    }

    [Theory]
    [InlineData(PlayerCharacter.CHR_Shin_Action)]
    [InlineData(PlayerCharacter.CHR_Himawari)]
    public void DashTakesNoCoinsOutStrikesTheTrapAndLandsBack(PlayerCharacter chr)
    {
        // Out to x 740 he takes no coin and strikes the trap at 2000; back at 250 he lands and runs.
        Begin(102, chr);
        TestEnv.RunTo(1500f);
        TestEnv.Press("actionBtn");
        string coin = Text("coinLabel");
        for (int i = 0; i < 90 && player.transform.position.x < 740f; i++)
        {
            Engine.Step(TestEnv.Frame);
        }
        Assert.True(player.transform.position.x >= 740f);
        Assert.Equal(coin, Text("coinLabel"));
        Assert.NotNull(GameObject.Find("Bonus Coins"));
        Engine.Run(3f);
        Assert.Equal(250f, player.transform.position.x);
        Assert.Equal(Stage.GROUND_Y, player.transform.position.y);
        Assert.True(ani.IsPlaying("Run"));
    }

    [Theory]
    [InlineData(PlayerCharacter.CHR_Kazama)]
    [InlineData(PlayerCharacter.CHR_Nene)]
    [InlineData(PlayerCharacter.CHR_Bochan)]
    public void GroundSkillClearsTheTrapsAndTurnsItemsToCoins(PlayerCharacter chr)
    {
        // The scroll stops; the trap at 2000 is cleared and the candies at 1700 turn to coins.
        Begin(102, chr);
        TestEnv.RunTo(1300f);
        float x = GlobalObjects.GameStage.transform.position.x;
        TestEnv.Press("actionBtn");
        Engine.Run(0.3f);
        Assert.Equal(x, GlobalObjects.GameStage.transform.position.x);
        // A second press starts nothing while the skill plays: the run goes on when its clip ends.
        TestEnv.Press("actionBtn");
        Engine.Run(0.4f);
        Assert.True(GlobalObjects.GameStage.transform.position.x < x);
        Assert.NotNull(GameObject.Find("Bonus Coins"));
        Assert.True(TestEnv.Find("*/SCORE1_2").GetComponent<tk2dSpriteAnimator>().IsPlaying("coin_5"));
    }

    [Fact]
    public void BochanBarrierTakesTheFirstHitAndShowsItsTimer()
    {
        // The barrier he starts with takes the trap at 2000.
        Begin(102, PlayerCharacter.CHR_Bochan);
        TestEnv.RunTo(2100f);
        Assert.Equal("3", Text("lifeLabel"));
        Assert.Equal("10", Text("timerLabel"));
        // Without the barrier the enemy at 3300 hurts.
        Engine.Run(5f);
        Assert.Equal("2", Text("lifeLabel"));
        Assert.Equal("5", Text("timerLabel"));
        Engine.Run(5f);
        Assert.False(TestEnv.Find("PlayUI/timerLabel").GetComponent<UILabel>().enabled);
        // The timer stops at its end and counts no further.
        Engine.Run(2f);
        Assert.Equal("1", Text("timerLabel"));
    }

    [Fact]
    public void MasaoDashEndsOnTimeOrOnAJumpAndInTheAirLastsWhileJumpIsHeld()
    {
        Begin(101, PlayerCharacter.CHR_Masao);
        GameObject jump = TestEnv.Find("PlayUI/jumpBtn");
        TestEnv.RunTo(400f);
        Action(true);
        // The enemy at 2250 turns into a coin before the dash reaches it.
        Engine.Run(5.9f);
        Assert.NotNull(player.transform.Find("eff_twinkle"));
        Engine.Run(0.2f);
        Assert.Null(player.transform.Find("eff_twinkle"));
        Action(false);
        Action(true);
        UICamera.SimulatePress(jump, true);
        Engine.Step(TestEnv.Frame);
        Assert.Null(player.transform.Find("eff_twinkle"));
        Action(false);
        Action(true);
        Engine.Run(0.2f);
        Assert.True(ani.IsPlaying("attack_type0"));
        UICamera.SimulatePress(jump, false);
        Engine.Step(TestEnv.Frame);
        Assert.True(ani.IsPlaying("Run"));
    }

    [Fact]
    public void MaskItemRunsForAnyCharacterThenHisOwnSkillIsBack()
    {
        Begin(201, PlayerCharacter.CHR_Masao);
        // Masao's dash, let go: a kill during the mask must not end it a second time.
        TestEnv.RunTo(400f);
        TestEnv.Press("actionBtn");
        // The mask taken at 2200 dashes out over the trap at 2500.
        TestEnv.RunTo(2130f);
        Engine.Run(1.5f);
        Assert.True(player.transform.position.x > 250f);
        Assert.NotNull(GameObject.Find("Bonus Coins"));
        // Then his own dash is back: it lasts while the button is held.
        TestEnv.RunTo(2300f);
        Action(true);
        Assert.NotNull(player.transform.Find("eff_twinkle"));
        Action(false);
        Engine.Step(TestEnv.Frame);
        Assert.Null(player.transform.Find("eff_twinkle"));
    }
}
