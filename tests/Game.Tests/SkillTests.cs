using UnityEngine;
using Xunit;

// Character skills in scene Main, traps and coins laid where the skill meets them.
public class SkillTests
{
    PlayCharacterFSM player;
    GameObject btn;

    void Begin(PlayerCharacter chr)
    {
        TestEnv.StartRun(999, chr);
        player = GlobalObjects.GameMain.playFSM;
        btn = TestEnv.Find("PlayUI/actionBtn");
    }

    StageObject Lay(StageObjectType t, float x, float y)
    {
        return TestEnv.Lay(t, x, y);
    }

    void Action(bool down)
    {
        UICamera.SimulatePress(btn, down);
    }

    void JumpAndAction()
    {
        player.OnJumpButton(true);
        Engine.Run(0.1f);
        Action(true);
    }

    int Coin
    {
        get { return GlobalObjects.GamePlayer.coin; }
    }

    [Fact]
    public void ShinChanMagnetLastsItsScaledTimeThenReturns()
    {
        Begin(PlayerCharacter.CHR_DEFAULT);
        // Skill level 11 makes skillmax 10 s last 11 s.
        UserData.Instance.FindCharacter(PlayerCharacter.CHR_DEFAULT).skillLevel = 11;
        Action(true);
        Action(false);
        Assert.True(GamePlay.stage_buff.buff_mag);
        Lay(StageObjectType.COIN1, 600f, 420f);
        Engine.Run(1f);
        Assert.Equal(1, Coin);
        Engine.Run(9.5f);
        Assert.True(player.chrInfo.play_action);
        Engine.Run(0.6f);
        Assert.False(player.chrInfo.play_action);
        Assert.False(GamePlay.stage_buff.buff_mag);
        Assert.Equal("attack_type0_return", player.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
        Engine.Run(0.7f);
        Assert.Equal("Run", player.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
        Assert.Equal(1, RunningRecorder.S.skill);
    }

    [Fact]
    public void MusasabiStrikesTrapInTheAir()
    {
        Begin(PlayerCharacter.CHR_Shin_Musasabi);
        player.OnJumpButton(true);
        Engine.Run(0.1f);
        StageObject trap = Lay(StageObjectType.TRAP1, 310f, player.transform.position.y);
        Action(true);
        Assert.Equal(2, GlobalObjects.GameMain.chrAction.action_type);
        Assert.Equal(StageObjectType.NONE, trap.objType);
        Assert.NotNull(GameObject.Find("Bonus Coins"));
        Assert.False(GamePlay.scroll);
        Engine.Run(0.7f);
        Assert.True(GamePlay.scroll);
        Assert.Equal(3, player.life);
        Assert.Equal(1, RunningRecorder.S.skill);
    }

    [Fact]
    public void MaskDashesOutAndBackAndLands()
    {
        Begin(PlayerCharacter.CHR_Shin_Action);
        Lay(StageObjectType.COIN1, 500f, 150f);
        StageObject trap = Lay(StageObjectType.TRAP1, 600f, 120f);
        Action(true);
        Action(false);
        Engine.Run(1.5f);
        Assert.True(player.transform.position.x >= 700f);
        Assert.Equal(0, Coin);
        Assert.Equal(StageObjectType.NONE, trap.objType);
        Engine.Run(2f);
        Assert.Equal(250f, player.transform.position.x);
        Assert.True(player.isLanding);
        Assert.False(player.chrInfo.control_lock);
        Assert.True(GamePlay.scroll);
        Assert.Equal(PlayCharacterFSM.PlayState.Run, player.state);
        Assert.Equal(1, RunningRecorder.S.skill);
    }

    [Fact]
    public void MaskItemRunsForAnyCharacter()
    {
        Begin(PlayerCharacter.CHR_Masao);
        // Masao's own dash, cancelled: a kill during the mask must not cancel it again.
        Action(true);
        Action(false);
        Lay(StageObjectType.ITEM_ACTION_MASK, 330f, 150f);
        Engine.Run(0.3f);
        Assert.True(GlobalObjects.GameMain.isActionMask());
        Assert.False(GlobalObjects.GameMain.chrAction.enabled);
        StageObject trap = Lay(StageObjectType.TRAP1, 600f, 120f);
        Engine.Run(1.5f);
        Assert.Equal(StageObjectType.NONE, trap.objType);
        Assert.True(player.chrInfo.play_action);
        Engine.Run(2f);
        Assert.False(GlobalObjects.GameMain.isActionMask());
        Assert.True(GlobalObjects.GameMain.chrAction.enabled);
        Assert.Equal(2, RunningRecorder.S.skill);
    }

    [Fact]
    public void KazamaClearsTrapsAndTurnsItemsToCoins()
    {
        Begin(PlayerCharacter.CHR_Kazama);
        StageObject near = Lay(StageObjectType.TRAP1, 380f, 120f);
        StageObject far = Lay(StageObjectType.TRAP2, 900f, 120f);
        StageObject candy = Lay(StageObjectType.SCORE1_1, 700f, 250f);
        Action(true);
        Engine.Run(0.7f);
        Assert.Equal(StageObjectType.NONE, near.objType);
        Assert.Equal(StageObjectType.NONE, far.objType);
        Assert.Equal(StageObjectType.COIN15, candy.objType);
        Assert.True(GamePlay.stage_buff.buff_to_coin);
        near = Lay(StageObjectType.TRAP1, 600f, 120f);
        far = Lay(StageObjectType.TRAP1, 700f, 120f);
        GlobalObjects.GameMain.chrAction.DoAction(3);
        Engine.Run(0.6f);
        Assert.Equal(StageObjectType.NONE, near.objType);
        Assert.Equal(StageObjectType.TRAP1, far.objType);
        Assert.Equal(2, RunningRecorder.S.skill);
    }

    [Fact]
    public void NeneClearsTrapsAndTurnsItemsToCoins()
    {
        Begin(PlayerCharacter.CHR_Nene);
        StageObject trap = Lay(StageObjectType.TRAP1, 800f, 120f);
        StageObject candy = Lay(StageObjectType.SCORE1_1, 600f, 250f);
        Action(true);
        Assert.False(GamePlay.scroll);
        Engine.Run(0.7f);
        Assert.Equal(StageObjectType.NONE, trap.objType);
        Assert.Equal(StageObjectType.COIN15, candy.objType);
        Assert.True(GamePlay.scroll);
        Assert.Equal(1, RunningRecorder.S.skill);
    }

    [Fact]
    public void HimawariDashTakesNoCoinsOnTheWayOut()
    {
        Begin(PlayerCharacter.CHR_Himawari);
        Lay(StageObjectType.COIN1, 500f, 150f);
        StageObject trap = Lay(StageObjectType.TRAP1, 650f, 120f);
        Action(true);
        Assert.Equal(3, GlobalObjects.GameMain.chrAction.action_type);
        Engine.Run(1f);
        Assert.True(player.transform.position.x >= 700f);
        Assert.Equal(0, Coin);
        Assert.Equal(StageObjectType.NONE, trap.objType);
        Engine.Run(2f);
        Assert.InRange(player.transform.position.x, 240f, 260f);
        Assert.True(player.isLanding);
        Assert.Equal(PlayCharacterFSM.PlayState.Run, player.state);
        Assert.False(player.chrInfo.control_lock);
        Assert.Equal(1, RunningRecorder.S.skill);
    }

    [Fact]
    public void BochanBarrierComesBackOnTimerAndAirSkillEndsOnKill()
    {
        Begin(PlayerCharacter.CHR_Bochan);
        Engine.Run(0.6f);
        Assert.True(GamePlay.stage_buff.buff_barrier);
        Lay(StageObjectType.TRAP1, 330f, 120f);
        Engine.Run(0.5f);
        Assert.False(GamePlay.stage_buff.buff_barrier);
        Assert.Equal(3, player.life);
        UILabel timer = TestEnv.Find("PlayUI/timerLabel").GetComponent<UILabel>();
        Assert.True(timer.enabled);
        Assert.Equal("10", timer.text);
        Engine.Run(5f);
        Assert.Equal("5", timer.text);
        Engine.Run(5f);
        Assert.False(timer.enabled);
        Assert.True(GamePlay.stage_buff.buff_barrier);
        JumpAndAction();
        Assert.Equal(2, GlobalObjects.GameMain.chrAction.action_type);
        Lay((StageObjectType)301, player.transform.position.x, player.transform.position.y + 40f);
        Engine.Run(0.1f);
        Assert.False(player.chrInfo.play_action);
        Assert.True(GamePlay.stage_buff.buff_barrier);
        Assert.True(player.super_mode);
        Assert.Equal(1, RunningRecorder.S.skill);
    }

    [Fact]
    public void MasaoGroundDashEndsOnTimeOrLeavingGround()
    {
        Begin(PlayerCharacter.CHR_Masao);
        StageObject candy = Lay(StageObjectType.SCORE1_1, 500f, 250f);
        Action(true);
        Engine.Run(0.1f);
        Assert.Equal(StageObjectType.COIN15, candy.objType);
        Engine.Run(6f);
        Assert.False(player.chrInfo.play_action);
        Assert.False(player.attack_mode);
        Action(false);
        Assert.Equal(1, RunningRecorder.S.skill);
        Action(true);
        Assert.True(player.chrInfo.play_action);
        player.OnJumpButton(true);
        Engine.Run(0.1f);
        Assert.False(player.chrInfo.play_action);
        Assert.Equal(2, RunningRecorder.S.skill);
    }

    [Fact]
    public void MasaoAirSkillLastsWhileJumpHeldAndEndsOnKill()
    {
        Begin(PlayerCharacter.CHR_Masao);
        JumpAndAction();
        Assert.Equal(2, GlobalObjects.GameMain.chrAction.action_type);
        Engine.Run(0.2f);
        Assert.True(player.attack_mode);
        StageObject enemy = Lay((StageObjectType)301, player.transform.position.x, player.transform.position.y + 40f);
        Engine.Run(0.1f);
        Assert.Equal(StageObjectType.NONE, enemy.objType);
        Assert.False(player.chrInfo.play_action);
        Assert.Equal(1, RunningRecorder.S.skill);
        Action(false);
        Action(true);
        Assert.True(player.attack_mode);
        player.OnJumpButton(false);
        Engine.Run(0.1f);
        Assert.False(player.attack_mode);
        Assert.Equal(2, RunningRecorder.S.skill);
    }

    [Fact]
    public void TypeFromTableElseGroundOrAir()
    {
        Begin(PlayerCharacter.CHR_Himawari);
        JumpAndAction();
        Assert.Equal(3, GlobalObjects.GameMain.chrAction.action_type);
        Begin(PlayerCharacter.CHR_Nene);
        Action(true);
        Action(false);
        Assert.Equal(1, GlobalObjects.GameMain.chrAction.action_type);
        Assert.True(player.pushed_actionend);
        // No new skill while one plays; type 2 in the air: Musasabi, Masao.
        JumpAndAction();
        Assert.Equal(1, GlobalObjects.GameMain.chrAction.action_type);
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
                    TestEnv.Click("PlayUI/TutorialTexts");
                Assert.True(GameApp.isPaused());
                if (asked[stops] != null)
                    UICamera.SimulatePress(TestEnv.Find("PlayUI/" + asked[stops]), true);
                else
                    TestEnv.Click("PlayUI/TutorialTexts");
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
