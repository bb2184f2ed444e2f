using UnityEngine;
using Xunit;

// The run (scene Main): objects are laid where the player (TestEnv.StartRun) meets them.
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
    public void MagnetItemTurnsTheMagnetOn()
    {
        // The pull itself: SkillTests' ShinChan magnet.
        Begin(999);
        Lay(StageObjectType.ITEM_MAGNETIC, 400f, 150f);
        Engine.Run(0.6f);
        Assert.True(GamePlay.stage_buff.buff_mag);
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
    public void HammerRoboAndBarrier3Items()
    {
        Begin(999);
        stage.AddHole(-stage.transform.position.x + 600f, 150f);
        Lay(StageObjectType.ITEM_HAMMER, 330f, 150f);
        Lay(StageObjectType.ITEM_BARRIER3, 400f, 150f);
        Lay(StageObjectType.ITEM_ROBO, 470f, 150f);
        Engine.Run(0.8f);
        Assert.True(GamePlay.stage_buff.buff_hammer);
        Assert.True(GamePlay.stage_buff.buff_barrier3);
        Assert.True(player.super_mode);
        Assert.Equal(2, RunningRecorder.S.get_item_cnt);
        Assert.Empty(stage.Active());
        Engine.Run(1.5f);
        Assert.Equal(Stage.GROUND_Y, player.transform.position.y);
        // Past the robo's super mode the triple barrier takes three hits; the fourth costs a life.
        Engine.Run(4f);
        for (int i = 0; i < 4; i++)
        {
            Assert.Equal(i < 3, GamePlay.stage_buff.buff_barrier);
            Lay(StageObjectType.TRAP1, 400f, 120f);
            Engine.Run(3.5f);
        }
        Assert.Equal(2, player.life);
    }

    [Fact]
    public void FlagRestartsAndShowsMissions()
    {
        Begin(999);
        StageObject flag = Lay(StageObjectType.FLAG, 400f, 300f);
        Engine.Run(0.5f);
        Assert.Equal(PlayCharacterFSM.PlayState.FadeIN, player.state);
        Assert.False(GamePlay.scroll);
        Assert.Equal(flag.transform.position.x, player.init_pos.x);
        Assert.NotNull(PlayUIManager.S.GetComponentInChildren<GameQuestUI>());
        Engine.Run(2.6f);
        Assert.Equal(PlayCharacterFSM.PlayState.Run, player.state);
        Assert.True(GamePlay.scroll);
        Assert.Null(PlayUIManager.S.GetComponentInChildren<GameQuestUI>());
    }

    [Fact]
    public void SpaceWarpAndBossWarp()
    {
        Begin(999);
        StageObject ship = Lay(StageObjectType.TRAP_FLY_TO_SPACE, 330f, 150f);
        Engine.Run(0.2f);
        Assert.Equal(PlayCharacterFSM.PlayState.WarpToSpace, player.state);
        Assert.False(player.renderer.enabled);
        Assert.Equal("SPACE_SHIP", ship.name);
        Engine.Run(3.5f);
        Assert.True(player.renderer.enabled);
        Assert.True(player.isLanding);
        Lay(StageObjectType.TRAP_FLY_TO_SPACE_BOSS, 330f, 150f);
        Engine.Run(0.2f);
        Assert.True(GamePlay.boss_mode);
        Engine.Run(3.5f);
        Assert.False(GamePlay.boss_mode);
        Assert.Equal(PlayCharacterFSM.PlayState.Run, player.state);
    }

    [Fact]
    public void LetterSetFillsFever()
    {
        Begin(102);
        Assert.Equal(new[] { StageObjectType.LETTERS, StageObjectType.LETTERH }, stage.bonus_letter_status.Keys);
        Lay(StageObjectType.LETTERH, 300f, 150f);
        Engine.Run(0.1f);
        Assert.True(stage.bonus_letter_status[StageObjectType.LETTERH]);
        Assert.False(GlobalObjects.GameMain.isFeverMode());
        Lay(StageObjectType.LETTERS, 300f, 150f);
        Engine.Run(0.1f);
        Assert.True(GlobalObjects.GameMain.isFeverMode());
        Assert.Equal(1, RunningRecorder.S.ferver_cnt);
        Assert.DoesNotContain(true, stage.bonus_letter_status.Values);
    }

    [Fact]
    public void Enemy9HitFromBelowBurstsAFlyingCoin()
    {
        Begin(999);
        CharacterModel chr = CharacterManager.S.dic[100];
        int burst = chr.burst_coin;
        chr.burst_coin = 100;
        try
        {
            player.OnJumpButton(true);
            StageObject enemy = Lay(StageObjectType.ENEMY9, 250f, 250f);
            Engine.Run(0.1f);
            Assert.Equal(1, RunningRecorder.S.kill_cnt);
            Assert.True(player.isFall(false));
            Assert.False(enemy.gameObject.activeSelf);
            TrapCoinAI ai = Object.FindObjectOfType<TrapCoinAI>();
            Assert.Equal(StageObjectType.COIN15, ai.GetComponent<StageObject>().objType);
            Assert.False(ai.collider.enabled);
            Engine.Run(1.5f);
            Assert.True(ai.collider.enabled);
            Assert.InRange(ai.transform.position.y, 540f, 700f);
            Assert.Equal(3, player.life);
        }
        finally
        {
            chr.burst_coin = burst;
        }
    }

    [Fact]
    public void KillDuringPlayActionSpraysBonusCoins()
    {
        Begin(999);
        GameObject btn = TestEnv.Find("PlayUI/actionBtn");
        UICamera.SimulatePress(btn, true);
        UICamera.SimulatePress(btn, false);
        StageObject trap = Lay(StageObjectType.TRAP1, 330f, 120f);
        Engine.Run(0.2f);
        Assert.Equal(StageObjectType.NONE, trap.objType);
        int n = GameObject.Find("Bonus Coins").transform.childCount;
        Assert.True(n == 12 || n == 16);
        Engine.Run(2f);
        Assert.Equal(n, GlobalObjects.GamePlayer.coin);
    }

    [Fact]
    public void ItemGroupPaysItsBonusOnTheLastItem()
    {
        Begin(999);
        StagePart p = stage.transform.Find("part").GetComponent<StagePart>();
        p.item_groups[1] = 0;
        p.item_bonus_groups[1] = 500;
        for (int i = 0; i < 3; i++)
            stage.Place(StageObjectType.SCORE1_1, 400f + i * 100f - p.transform.position.x, 150f, 1, p);
        int s = StageitemManager.S.dic[200].score;
        Engine.Run(0.65f);
        Assert.Equal(2 * s, GlobalObjects.GamePlayer.score);
        Engine.Run(0.4f);
        Assert.Equal(3 * s + 500, GlobalObjects.GamePlayer.score);
    }

    [Fact]
    public void ObjectsOffTheLeftEdgeAreRecycled()
    {
        Begin(999);
        StageObject coin = Lay(StageObjectType.COIN1, 400f, 600f);
        StageObject trap = Lay(StageObjectType.TRAP1, 450f, 600f);
        Engine.Run(2f);
        Assert.False(coin.gameObject.activeSelf);
        Assert.False(trap.gameObject.activeSelf);
        Assert.Same(trap.gameObject, GameObjPool.S.GetStageObj());
        Assert.Same(coin.gameObject, GameObjPool.S.GetStageObj());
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
