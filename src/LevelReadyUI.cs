/*
 * Drives the pre-level panel for one level. Refresh(LevelModel) fills the item slots, stars,
 * selected and stage characters, lucky badge and scene marker, while Start wires the buttons. The
 * static selectChr is the hand-off point: SelPlayer and SetSelPlayer write it, and AddPlayers
 * reads it to rebuild GameApp.player_deck. A start tap maps levelId to a MainState and rebuilds
 * the deck. Start_GamePlay then checks crayons and entrance costs and chains two animations; the
 * second animation's end callback spends the crayon, saves and loads the main scene. Update polls
 * the role red point and the one-key max button every 20 frames.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class LevelReadyUI : MonoBehaviour
{
    #region ui components
    /// <summary>
    /// RefreshStar writes indices 0, 1 and 2 directly, so at least three sprites must be assigned.
    /// </summary>
    [SerializeField]
    private UISprite[] starSprs;
    //下方技能列表
    [SerializeField]
    private GameObject itemTempObj;
    [SerializeField]
    private GameObject itemsParentObj;
    //选择角色
    [SerializeField]
    private GameObject roleSelBtn;
    //点击开始游戏
    [SerializeField]
    private GameObject petBtn;
    [SerializeField]
    private GameObject rideBtn;
    [SerializeField]
    private GameObject startGameBtn;
    [SerializeField]
    private UISpriteAnimation startAni;
    [SerializeField]
    private UISprite flyEnergy;
    /// <summary>
    /// PlayFlyLuck uses indices 0 and 1, so two sprites are required.
    /// </summary>
    [SerializeField]
    //幸运值飞行动画
    private UISprite[] flyLucky;
    //角色信息
    [SerializeField]
    private LevelSelChrItem chrObj2;
    //幸运值
    [SerializeField]
    private GameObject questBtn;
 	[SerializeField]
    private GameObject superGiftBtn;
    [SerializeField]
    private LuckyBtnUI lucky;
    [SerializeField]
    UILabel addScoreLabel;
    [SerializeField]
    UILabel addGoldLabel;

    [SerializeField]
    private UISprite roleRedPoint;
    [SerializeField]
    private UISprite sceneSpr;
    [SerializeField]
    private UISprite chrMaxPoint;
    [SerializeField]
    private GameObject chrMaxObj;

    #endregion
    /// <summary>
    /// Slots created by RefreshItemList. ClearItems destroys and empties them before each rebuild,
    /// so slots never pile up.
    /// </summary>
    List<GameObject> itemList = new List<GameObject>();
    
    /// <summary>
    /// Set by Refresh and read by RefreshStar and RefreshSceneSpr, so those two need Refresh to
    /// have run first.
    /// </summary>
    public LevelModel lm;
    /// <summary>
    /// Latches true once a launch has passed every cost check. It is never reset in this class, so
    /// an instance launches at most once.
    /// </summary>
    private bool start = false;
    #region public methods
    /// <summary>
    /// Because it is static, the choice is shared by every instance and survives the panel being
    /// reloaded. CHR_DEFAULT means nothing is chosen, which hides the max-level button.
    /// </summary>
    public static PlayerCharacter selectChr = PlayerCharacter.CHR_DEFAULT;
    void Start()
    {
        UIEventListener.Get(this.startGameBtn.gameObject).onClick += delegate(GameObject go)
        {
            ClickStartBtn();
        };
        UIEventListener.Get(this.roleSelBtn.gameObject).onClick += delegate(GameObject go)
        {
            // GetCurrLevel yields the map in mode. Without a StageManager entry for that map, the
            // selector is not opened.
            int mode;
            int m;
            GlobalFunctions.GetCurrLevel(out mode, out m);
            if (!StageManager.S.dic.ContainsKey(mode))
            {
                Debug.LogError("map: "+mode);
                return;
            }
            var obj = PanelManager.S.Load(PanelID.PANEL_LEVEL_CHAR, 4);
            obj.GetComponent<ChrSelUI>().Refresh();
            // The character gift panel is offered once: the first-time flag is cleared and saved
            // right away, and the panel is never offered once getChrGift is 1.
            if (UserData.Instance.exData1.getChrGift != 1 && UserData.Instance.exData1.isChrSelectFirst_level)
            {
                PanelManager.S.Load(PanelID.PANEL_CHARGIFT, 8, true);
                UserData.Instance.exData1.isChrSelectFirst_level = false;
                UserData.Instance.RefreshBase();
            }
        };
        UIEventListener.Get(this.petBtn.gameObject).onClick += delegate(GameObject go)
        {
            GameAlert.Show("敬请期待！");
        };
        UIEventListener.Get(this.rideBtn.gameObject).onClick += delegate(GameObject go)
        {
            GameAlert.Show("敬请期待！");
        };
        // Prices the one-key max-level purchase by the selected character's max_level: 60, 80 and
        // 100 map to 10, 20 and 30, each with its own item id. Any other max_level leaves p at 0
        // and the description empty when DKPay is called.
        UIEventListener.Get(this.chrMaxObj).onClick += delegate(GameObject go)
        {
            var temp = selectChr;
            var model = CharacterManager.S.dic[(int)temp];
            int p=0;
            int uauid=0;
            string uaudesc=string.Empty;
            if (model.max_level == 60)
            {
                p = 10;
                uauid = 3346;
                uaudesc = "一键满级（60级）";
            }
            else if (model.max_level == 80)
            {
                p = 20;
                uauid = 3347;
                uaudesc = "一键满级（80级）";
            }
            else if (model.max_level == 100)
            {
                p = 30;
                uauid = 3348;
                uaudesc = "一键满级（100级）";
            }
            GlobalFunctions.DKPay(p, uauid, uaudesc, 0);
        };
        UIEventListener.Get(this.questBtn.gameObject).onClick += delegate(GameObject go)
        {
            ClickQuestBtn();
        };
        // Visible only while getSuperGift is 0. This is decided once in Start and not re-checked.
        superGiftBtn.SetActive(UserData.Instance.baseData.getSuperGift == 0);
        // The card on this panel is display only; with its collider off, tapping it does nothing.
        chrObj2.SetCollider(false);
    }
    /// <summary>
    /// Refreshes on every 20th frame (frames 20, 40, 60 and so on), so a change in user data
    /// appears here up to 19 frames later.
    /// </summary>
    void Update()
    {
        //20帧 刷新一次
        if ((Time.frameCount % 20) == 0)
        {
            RefreshRedPoint();
            RefreshMaxChr();
        }
    }
    /// <summary>
    /// Payment callback for the one-key max purchase. It acts only when para is 0 and the selected
    /// character is owned. Both the level and the skill level are set to the model's max_level, and
    /// the info refresh and a level-up activity follow. If the current task is a CHR_LVUP task that
    /// is now done, its reward panel opens.
    /// </summary>
    public void OnMaxPayCall(int para,object pa)
    {
        if(para==0)
        {
            var chr = selectChr;
            var data = UserData.Instance;
            if (data.FindCharacter(chr) != null)
            {
                CharacterData cd = data.FindCharacter(chr);
                int max = CharacterManager.S.dic[(int)chr].max_level;
                cd.SetLv(max);
                cd.skillLevel = max;
                data.RefreshChrInfo(chr);
                UserData.Instance.baseData.AddActivePara(ActivePara.LVUP);
                if(TaskMgr.S.taskModel.type==TaskType.CHR_LVUP&&TaskMgr.S.IsTaskDone())
                {
                    var obj = PanelManager.S.Load(PanelID.PANEL_TASK_RWD, 20);
                    obj.GetComponent<TaskRwdUI>().Refresh();
                }
            }
        }
    }
    
    /// <summary>
    /// Shows the one-key max button whenever a character is selected and MaxLevel is false; this
    /// includes a character not found in the user's data. The active checks skip SetActive when the
    /// state already matches.
    /// </summary>
    void RefreshMaxChr()
    {
        var data = UserData.Instance;
        var chr = selectChr;
        if (chr == PlayerCharacter.CHR_DEFAULT)
        {
            if (chrMaxObj.active)
                chrMaxObj.SetActive(false);
            return;
        }
        if (MaxLevel(chr))
        {
            if (chrMaxObj.active)
                chrMaxObj.SetActive(false);
        }
        else
        {
            if (!chrMaxObj.active)
                chrMaxObj.SetActive(true);
        }
    }

    /// <summary>
    /// True only when the user owns chr and its characterLevel has reached max_level. With a max of
    /// 60, level 60 gives true and level 59 gives false.
    /// </summary>
    bool MaxLevel(PlayerCharacter chr)
    {
        var data = UserData.Instance;
        var cd = data.FindCharacter(chr);
        if (cd == null)
            return false;

        return cd.characterLevel >= CharacterManager.S.dic[(int)chr].max_level;
    }
	
	/// <summary>
	/// Lights the role red point when any character is affordable: a locked one whose unlock price
	/// can be paid, or an unlocked one whose next upgrade cost can be paid. Prices are
	/// prefix_amount strings split on the underscore. The coin prefix checks coinNum and any other
	/// prefix checks sumDiamondNum; an amount of 5000 lights the point once the balance reaches
	/// 5000.
	/// </summary>
	private void RefreshRedPoint()
    {
        // Unity's overloaded equality makes this true after the component is destroyed, so a late
        // call returns at once.
        if(this == null)
            return;
        var data = UserData.Instance;
        bool point = false;
        var list = UserData.Instance.allCharacterArray;
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].unlockCheck==false)
            {
                // An amount that fails to parse leaves num at 0, which any non-negative balance
                // meets.
                string[] strs = CharacterManager.S.dic[(int)list[i].characterID].price.Split('_');
                int num = 0;
                int.TryParse(strs[1], out num);
                if (strs[0].Equals("c"))
                {
                    if (data.baseData.coinNum >= num)
                    {
                        point = true;
                        break;
                    }
                }
                else
                {
                    if (data.baseData.sumDiamondNum >= num)
                    {
                        point = true;
                        break;
                    }
                }
            }
            else
            {
                // The upgrade cost is keyed by the next level: a level 5 character reads entry 6.
                // A missing entry, meaning no further level, skips that character.
                int id=UserData.Instance.FindCharacter(list[i].characterID).characterLevel;
                string wei = "C_100";
                AddcharacterModel acModel;
                if (!AddcharacterManager.S.dic.TryGetValue(id + 1, out acModel))
                    continue;
                wei = acModel.consume;
                string[] strs = wei.Split('_');
                int num = 0;
                int.TryParse(strs[1], out num);
                if (strs[0].Equals("C"))
                {
                    if (data.baseData.coinNum >= num)
                    {
                        point = true;
                    }
                }
                else
                {
                    if (data.baseData.sumDiamondNum >= num)
                    {
                        point = true;
                    }
                }
            }
        }
        // Written only on change, so polling does not touch the sprite every time.
        if (roleRedPoint.enabled != point)
            roleRedPoint.enabled = point;
    }
    private void ClickQuestBtn()
    {
        GameObject go = PanelManager.S.Load(PanelID.GAME_QUEST, 4);
        GameQuestUI gqUI = go.GetComponent<GameQuestUI>();
        gqUI.Refresh(GameApp.levelId,false);
    }
    private void ClickBuyRelayItem()
    {
        UserData data = UserData.Instance;
        ItemModel im = ItemManager.S.dic[513];
        int coin = 0; 
        coin= data.baseData.coinNum;
        data.baseData.coinNum -= im.cost;
        if (data.baseData.coinNum < 0) { data.baseData.coinNum = 0; }
        data.RefreshBase();
        data.AddItemCnt(513, 1);
        GameAlert.Show("购买成功");
    }
    
    /// <summary>
    /// The hundreds of the level id select the map. Level 305 gives ty 3, which is JUNGLE, or
    /// JUNGLE_BOSS when the level's type is 2. Ids outside maps 1 to 4 leave mainState unchanged.
    /// The deck is rebuilt before Start_GamePlay because HanderGoldEntrance expects the stage
    /// character at index 1.
    /// </summary>
    private void ClickStartBtn()
    {
        // A second tap during the launch is refused before the deck or any cost is touched.
        if (start)
            return;
        int id = GameApp.levelId;
        int ty = id / 100;
        int lvType = LevelManager.S.dic[id].type;
        if (ty == 1)
        {
            if (lvType != 2)
                GameState.S.mainState = MainState.NORMAL;
            else
            {
                GameState.S.mainState = MainState.NORMAL_BOSS;
            }
                
        }
        else if (ty == 2)
        {
            if (lvType != 2)
                GameState.S.mainState = MainState.SPACE;
            else
            {
                GameState.S.mainState = MainState.SPACE_BOSS;
            }
        }
        else if (ty == 3)
        {
            if (lvType != 2)
                GameState.S.mainState = MainState.JUNGLE;
            else
            {
                GameState.S.mainState = MainState.JUNGLE_BOSS;
            }
        }
        else if (ty == 4)
        {
            if (lvType != 2)
                GameState.S.mainState = MainState.OCEAN;
            else
            {
                GameState.S.mainState = MainState.OCEAN_BOSS;
            }
        }
        AddPlayers();
        Start_GamePlay();
    }
    /// <summary>
    /// Order matters: RefreshStar and RefreshSceneSpr read the lm assigned here. AddPlayers also
    /// selects selectChr, which fills the bonus labels before the intro sound plays.
    /// </summary>
    public void Refresh(LevelModel _lm)
    {
        lm = _lm;
        RefreshItemList();
        RefreshStar();
        AddPlayers();
        HanderLuckyUI();
        RefreshSceneSpr();
        ChrSoundManager.S.Play(selectChr, ChrSndType.SND_INTRO);
    }
    //刷新场景动态标识
    void RefreshSceneSpr()
    {
        // A display of "none" hides the marker; any other value is used as the sprite name and
        // sized to its pixels.
        if (lm.display.Equals("none"))
            sceneSpr.enabled = false;
        else
        {
            sceneSpr.enabled = true;
            sceneSpr.spriteName = lm.display;
            sceneSpr.MakePixelPerfect();
        }
    }

    /// <summary>
    /// Refreshes the bonus labels for pc on every call. The card, the static selection and possibly
    /// the lucky reward change only when pc differs from the card's current character.
    /// </summary>
    public void SelPlayer(PlayerCharacter pc)
    {
        RefreshAddChr(pc);
        if (pc != this.chrObj2.getChr())
        {
            chrObj2.Refresh(pc, true);
            LevelReadyUI.selectChr = pc;
            if (lucky.luckyModel == null)
            {
                Debug.LogWarning("lucky model is null");
            }
            else
            {
                Debug.LogError("chance: " + lucky.luckyModel.chance + " model: " + (int)pc);
            }
            if (lucky.luckyModel != null)
            {
                // A lucky model whose quality equals the new character's enum value is replaced by
                // the character reward that GlobalFunctions.GetLuckyChrRwd selects.
                if ((int)pc == lucky.luckyModel.quality)
                {
                    lucky.Refresh(LuckyrewardManager.S.dic[GlobalFunctions.GetLuckyChrRwd()]);
                }
            }
        }

    }
    /// <summary>
    /// Unconditional form used by AddPlayers: it redraws the card and labels even when chr is
    /// already shown.
    /// </summary>
    private void SetSelPlayer(PlayerCharacter chr)
    {
        chrObj2.Refresh(chr, true);
        LevelReadyUI.selectChr = chr;
        RefreshAddChr(chr);

    }
    /// <summary>
    /// Bonuses are stored in tenths of a percent, so a score value of 150 shows 15%. Gold VIP adds
    /// 100 to each value, so the same character then shows 25%. The model is looked up by the
    /// character's current level.
    /// </summary>
    public void RefreshAddChr(PlayerCharacter chr)
    {
        int level = UserData.Instance.FindCharacter(chr).characterLevel;
        AddcharacterModel model = AddcharacterManager.S.dic[level];
        if (model != null)
        {
            if (UserData.Instance.exData1.isGoldVip == true)
            {
                addGoldLabel.text = "得分  [ffff00]+" + (model.score+100) / 10f + "%[-]";
                addScoreLabel.text = "金币  [ffff00]+" + (model.coin+100) / 10f + "%[-]";
            }
            else
            {
                addGoldLabel.text = "得分  [ffff00]+" + (model.score ) / 10f + "%[-]";
                addScoreLabel.text = "金币  [ffff00]+" + (model.coin ) / 10f + "%[-]";
            }
        }
    }
    /// <summary>
    /// Builds one slot per item whose place is neither 1 nor 3, stacked 85 units apart downward
    /// from y=115. The first three slots sit at 115, 30 and -55, in the dictionary's enumeration
    /// order.
    /// </summary>
    public void RefreshItemList()
    {
        int acc = 0;
        ClearItems();
        foreach (var value in ItemManager.S.dic)
        {
            if (value.Value.place == 1 || value.Value.place == 3) continue;
            GameObject go = NGUITools.AddChild(itemsParentObj, itemTempObj) as GameObject;
            go.transform.localPosition = new Vector3(0, 115 - 85 * acc, -6);
            ItemSlot temp = go.GetComponent<ItemSlot>();
            if (temp != null){ temp.Refresh(value.Key); }
            itemList.Add(go);
            acc++;
        }
    }
    void ClearItems()
    {
        for (int i = 0; i < itemList.Count; i++)
            GameObject.Destroy(itemList[i]);
        itemList.Clear();

    }
    /// <summary>
    /// Each star shows "star" when its saved flag is 1 and "star2" otherwise. A level with no saved
    /// record shows all three as "star2".
    /// </summary>
    public void RefreshStar()
    {
        UserData data = UserData.Instance;
        if (data.levelItems.ContainsKey(lm.id))
        {
            for (int i = 0; i < starSprs.Length; i++)
            {
                starSprs[0].spriteName = data.levelItems[lm.id].star1 == 1 ? "star" : "star2";
                starSprs[1].spriteName = data.levelItems[lm.id].star2 == 1 ? "star" : "star2";
                starSprs[2].spriteName = data.levelItems[lm.id].star3 == 1 ? "star" : "star2";
            }
        }
        else
        {
            starSprs[0].spriteName = "star2";
            starSprs[1].spriteName = "star2";
            starSprs[2].spriteName = "star2";
        }
    }
    #endregion
    /// <summary>
    /// Deck order is fixed: index 0 holds the selected character and index 1 the stage character.
    /// Start_GamePlay and HanderGoldEntrance later remove index 1 for level 101 and for type 4
    /// levels.
    /// </summary>
    void AddPlayers()
    {
        GameApp.player_deck.Clear();
        GameApp.player_deck.Add(new PlayDeckData(selectChr));
        GameApp.player_deck.Add(new PlayDeckData(this.GetStageChr()));

        this.SetSelPlayer(selectChr);
    }
    /// <summary>
    /// The map is the hundreds of levelId, so level 215 reads map 2. The stage's character number
    /// is cast directly to PlayerCharacter.
    /// </summary>
    PlayerCharacter GetStageChr()
    {
        int map = GameApp.levelId / 100;
        return (PlayerCharacter)(int)StageManager.S.dic[map].character;
    }
    public void HanderLuckyEff()
    {
        HanderLuckyUI();
    }
    /// <summary>
    /// Inside this method the local lm is a LuckyrewardModel and hides the LevelModel field of the
    /// same name. A luckyrwd_level of 0 hides the lucky button and skips the lookup; a positive
    /// level must exist in LuckyrewardManager.
    /// </summary>
    public void HanderLuckyUI()
    {
        LuckyrewardModel lm = null;
        UserData data = UserData.Instance;

        lucky.gameObject.SetActive(data.baseData.luckyrwd_level == 0 ? false : true);

        if (data.baseData.luckyrwd_level > 0)
        {
            lm = LuckyrewardManager.S.dic[data.baseData.luckyrwd_level];
        }
        if (lm != null)
        {
            lucky.Refresh(lm);
        }
        else
            Debug.LogWarning("lm is null "+data.baseData.luckyrwd_level);




    }
    /// <summary>
    /// Charges entry only for type 3 levels: map 1 needs 30 entrance tickets and other maps need
    /// 45. A free daily entrance is used first and leaves the tickets alone. A short balance shows
    /// a popup offering the entrance store and blocks the start. Each charge is saved immediately.
    /// </summary>
    bool HanderEntrance()
    {
        UserData data = UserData.Instance;
        LevelModel model = LevelManager.S.dic[GameApp.levelId];
        if (model.type == 3)
        {
            int need=GameApp.levelId / 100 == 1 ? 30 : 45;
            if (data.baseData.freeDayEntrance == 1)
            {
                data.baseData.freeDayEntrance = 0;
                data.RefreshBase();
                return true;
            }
            if (data.baseData.entrainceNum >= need)
            {
                data.baseData.entrainceNum -= need;
                data.RefreshBase();
                return true;
            }
            else
            {
                MessagePopup.PopupMessage("需要花费" + need + "张入场券才可以进入", true, () =>
                {
                    PanelManager.S.Load(PanelID.POPUP_STORE_ENTRANCE, 5);
                }, null);
                return false;
            }
            
        }
        return true;
    }
    /// <summary>
    /// Spends one crayon. It is called only from the start animation's end callback, after
    /// CheckCrayEnough has passed at the tap.
    /// </summary>
    void HanderCray()
    {
        UserData data = UserData.Instance;
        data.baseData.crayonNum--;
        if (data.baseData.crayonNum == 4)
            ShowFPS.leftTime = 300;
    }
    /// <summary>
    /// Charges type 4 levels one goldEntrance if any are left, otherwise 20 entrance tickets. A
    /// successful charge also removes index 1 from the deck, so these levels start with the
    /// selected character only.
    /// </summary>
    bool HanderGoldEntrance()
    {
        UserData data = UserData.Instance;
        LevelModel model = LevelManager.S.dic[GameApp.levelId];
        if (model.type == 4)
        {
            if (data.exData.goldEntrance > 0)
            {
                data.exData.goldEntrance--;
                data.RefreshBase();
                if (GameApp.player_deck.Count >= 2)
                    GameApp.player_deck.RemoveAt(1);
                return true;
            }
            if (data.baseData.entrainceNum >= 20)
            {
                data.baseData.entrainceNum -= 20;
                data.RefreshBase();
                if (GameApp.player_deck.Count >= 2)
                    GameApp.player_deck.RemoveAt(1);
                return true;
            }
            else
            {
                MessagePopup.PopupMessage("需要花费" + 20 + "张入场券才可以进入", true, () =>
                {
                    PanelManager.S.Load(PanelID.POPUP_STORE_ENTRANCE, 5);
                }, null);
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Checks run in the order crayons, special entrance, gold entrance. A failure returns before
    /// start is latched, so the player can tap again after topping up. Entrance costs are already
    /// deducted by the time the flag is set. The scene load waits on two chained callbacks: the 1.6
    /// s energy tween's onFinished, then startAni's playComeEnd.
    /// </summary>
    void Start_GamePlay()
    {
        if (!GlobalFunctions.CheckCrayEnough())
            return;
        if (!HanderEntrance())
            return;
        if (!HanderGoldEntrance())
            return;
        if (start == false)
            start = true;
        else return;
        MainMenuCommon.S.allowBack = false;
        this.flyEnergy.transform.localPosition = new Vector3(-680, 240, -1);
        var ut = TweenPosition.Begin(this.flyEnergy.gameObject, 1.6f, startAni.transform.localPosition);
        ut.method = UITweener.Method.EaseOut;
        ut.onFinished = delegate (UITweener UT)
        {
            this.flyEnergy.enabled = false;
            this.startAni.GetComponent<UISprite>().enabled = true;
            startAni.PlaySingle();
            startAni.playComeEnd = delegate()
            {
                //统计
                string missionid = "mapLevel_"+GameApp.levelId.ToString();
                // The mission id joins the prefix and the level id, so level 203 reports
                // mapLevel_203 as a mission start.
                GlobalFunctions.Log("dev====>map start game: "+missionid);
                SdkUtils.Instance.ShinTDGAMissionOnBegin(missionid);
                HanderCray();
                GlobalFunctions.HanderLucky();
                UserData.Instance.RefreshBase();
                MusicPlayer.enable_play = false;
                // Level 101 drops the stage character from the deck even when the deck was not
                // trimmed earlier.
                if (GameApp.levelId == 101)
                {
                    if (GameApp.player_deck.Count >= 2)
                        GameApp.player_deck.RemoveAt(1);
                }
                GameApp.addStar = false;
                GameApp.firToTerminal = false;
                GameApp.LoadScene_Main();
                GameObject.Find("Sound_Start").GetComponent<AudioSource>().Play();
                GameObject.Find("Camera").SetActive(false);
                // Type 3 levels also count one SPECIAL activity once the scene load has been
                // requested.
                if (LevelManager.S.dic[GameApp.levelId].type == 3)
                {
                    UserData.Instance.baseData.AddActivePara(ActivePara.SPECIAL);
                }
            };
        };
    }
    /// <summary>
    /// Clearing playComeEnd stops a start animation that is already playing from loading the scene
    /// and spending the crayon. If the energy tween finishes afterwards, its onFinished assigns the
    /// callback again.
    /// </summary>
    public void ClearAni()
    {
        GameApp.player_deck.Clear();
        this.startAni.playComeEnd = null;
    }
    /// <summary>
    /// Also runs from the editor context menu. Both lucky sprites fly for 0.4 s to the start
    /// animation, but only the first tween's onFinished hides both and plays startAni; this relies
    /// on the two tweens having the same duration.
    /// </summary>
    [ContextMenu("FlyLucky")]
    public void PlayFlyLuck()
    {
        this.flyLucky[0].enabled = true;
        this.flyLucky[1].enabled = true;
        this.flyLucky[0].transform.localPosition = new Vector3(-380, 320, -1);
        this.flyLucky[1].transform.localPosition = new Vector3(280, 280, -1);
        var ut = TweenPosition.Begin(this.flyLucky[0].gameObject, 0.4f, startAni.transform.localPosition);
        ut.method = UITweener.Method.EaseOut;
        var ut2 = TweenPosition.Begin(this.flyLucky[1].gameObject, 0.4f, startAni.transform.localPosition);
        ut2.method = UITweener.Method.EaseOut;
        ut.onFinished = delegate (UITweener UT)
        {
            this.flyLucky[0].enabled = false;
            this.flyLucky[1].enabled = false;
            this.startAni.GetComponent<UISprite>().enabled = true;
            startAni.PlaySingle();
        };
    }
}
