using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The run (scene Main): objects are laid just ahead of the player, who stays at x 250 on the
/// ground line (y 100) while the stage scrolls. Level 999 has no layout.
/// </summary>
public class RunTests
{
    Stage stage;
    PlayCharacterFSM player;

    void Begin(int level, GameMode mode = GameMode.LevelModel)
    {
        TestEnv.StartRun(level, PlayerCharacter.CHR_DEFAULT, mode);
        stage = GlobalObjects.GameStage;
        player = GlobalObjects.GameMain.playFSM;
    }

    StageObject Lay(StageObjectType t, float x, float y)
    {
        return TestEnv.Lay(t, x, y);
    }

    [Fact]
    public void CoinAndScoreItemAreTaken()
    {
        Begin(999);
        Lay(StageObjectType.COIN1, 400f, 130f);
        Lay(StageObjectType.SCORE1_1, 480f, 130f);
        Engine.Run(1f);
        Assert.Equal(1, GlobalObjects.GamePlayer.coin);
        Assert.Equal(StageitemManager.S.dic[100].score + StageitemManager.S.dic[200].score, GlobalObjects.GamePlayer.score);
        Assert.Equal(1, RunningRecorder.S.get_score_item_cnt);
        Assert.Equal(1, RunningRecorder.S.candy);
        Assert.Contains("COIN1", SoundManager.S.played);
    }

    [Fact]
    public void MagnetPullsCoinOutOfReach()
    {
        Begin(999);
        Lay(StageObjectType.ITEM_MAGNETIC, 400f, 150f);
        Engine.Run(0.6f);
        Assert.True(GamePlay.stage_buff.buff_mag);
        Lay(StageObjectType.COIN1, 600f, 420f);
        Engine.Run(1f);
        Assert.Equal(1, GlobalObjects.GamePlayer.coin);
        Assert.Equal(1, RunningRecorder.S.get_item_cnt);
    }

    [Fact]
    public void BarrierTakesTheTrapHit()
    {
        Begin(999);
        Lay(StageObjectType.ITEM_BARRIER, 400f, 150f);
        Engine.Run(0.6f);
        Assert.True(GamePlay.stage_buff.buff_barrier);
        Lay(StageObjectType.TRAP1, 450f, 120f);
        Engine.Run(1f);
        Assert.False(GamePlay.stage_buff.buff_barrier);
        Assert.Equal(3, player.life);
        Assert.True(player.super_mode);
    }

    [Fact]
    public void StompKillsEnemySideHitHurts()
    {
        Begin(999);
        GamePlay.StopScroll();
        player.transform.position = new Vector3(250f, 320f, 0f);
        Lay((StageObjectType)301, 250f, 130f);
        Engine.Run(0.6f);
        Assert.Equal(3, player.life);
        Assert.Equal(1, RunningRecorder.S.kill_cnt);
        Engine.Run(2f);
        Assert.True(player.isLanding);
        GamePlay.StartScroll();
        Lay((StageObjectType)301, 500f, 130f);
        Engine.Run(1.5f);
        Assert.Equal(2, player.life);
        Assert.Equal(1, RunningRecorder.S.kill_cnt);
    }

    [Fact]
    public void TrapCostsALife()
    {
        Begin(999);
        Lay(StageObjectType.TRAP1, 400f, 120f);
        Engine.Run(1f);
        Assert.Equal(2, player.life);
        Assert.True(player.damaged);
    }

    [Fact]
    public void TerminalWinsLevelAndSavesStars()
    {
        Begin(101);
        Engine.Run(1.5f);
        Lay(StageObjectType.TERMINAL, 400f, 300f);
        Engine.Run(6f);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        int coin = GlobalObjects.GamePlayer.coin;
        LevelData ld = UserData.Instance.levelItems[101];
        Assert.Equal(1, ld.star1);
        Assert.Equal(1, ld.star2);
        Assert.Equal(coin >= GameQuestUI.CoinGoal(101) ? 1 : 0, ld.star3);
        Assert.True(GameApp.addStar);
        Assert.Equal(101, GameApp.lastLevelId);
        Assert.Equal(MainMenuState.MAP, GameState.S.mainmuenuState);
        Assert.Equal(1000 + coin, UserData.Instance.baseData.coinNum);
    }

    [Fact]
    public void HoleLosesLevel()
    {
        Begin(101);
        stage.AddHole(-stage.transform.position.x + 150f, 300f);
        Engine.Run(3f);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.False(UserData.Instance.levelItems.ContainsKey(101));
        Assert.False(GameApp.addStar);
    }

    [Fact]
    public void EndlessRunEndsBackInEndlessMenu()
    {
        Begin(999, GameMode.EndlessMode);
        UserData.Instance.baseData.endlessUnlock = 1;
        stage.AddHole(-stage.transform.position.x + 150f, 300f);
        Engine.Run(3f);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.True(TestEnv.Find("Camera/PanelManager/Panel_Main").activeSelf);
    }

    [Fact]
    public void ItemTypeRules()
    {
        Assert.True(GamePlay.isCoinItem(StageObjectType.COIN30));
        Assert.False(GamePlay.isCoinItem(StageObjectType.SCORE1_1));
        Assert.True(GamePlay.isScoreItem(StageObjectType.SCORE10_9));
        Assert.True(GamePlay.isCandyItem(StageObjectType.SCORE1_10));
        Assert.False(GamePlay.isCandyItem(StageObjectType.SCORE3_1));
        Assert.True(GamePlay.isSweetItem(StageObjectType.SCORE5_10));
        Assert.True(GamePlay.isCakeItem(StageObjectType.SCORE10_4));
        Assert.True(GamePlay.isLetterItem(StageObjectType.LETTERZ));
        Assert.True(GamePlay.isEnemy(StageObjectType.ENEMY9));
        Assert.True(GamePlay.isTrap(StageObjectType.TRAP_ELEC));
        Assert.True(GamePlay.isTrap(StageObjectType.SKY_TRAP3));
        Assert.False(GamePlay.isTrap(StageObjectType.TRAP_FLY_TO_SPACE));
        Assert.True(GamePlay.isSkillItem(StageObjectType.ITEM_MAGNETIC));
        Assert.True(GamePlay.isDestroyableItem(StageObjectType.LETTERA));
        Assert.False(GamePlay.isRecycleItem(StageObjectType.TRAP1));
        Assert.True(GamePlay.CheckNotDestroy(StageObjectType.TERMINAL));
        Assert.False(GamePlay.CheckNotDestroy(StageObjectType.COIN1));
    }
}
