/*
 * Drives a level-select map drawn as a wheel that the player drags to turn between two maps, each
 * holding a ring of level points. Start wires the drag, press and click handlers and builds the
 * level points for maps 1 and 2 into mapItems. It then places the character marker on the current
 * map's boss point; the boss lookups find nothing until mapItems is filled. The wheel's z angle is
 * the shared state: dragging changes it, releasing picks rotateMapID from it, and the reward
 * handlers read rotateMapID. When the menu is in map state and GameApp.addStar is set, FlyStar
 * animates a star, then plays an effect, checks the map reward and sets the wheel angle.
 */
using System.Collections.Generic;
using UnityEngine;


public class GameMap : MonoBehaviour
{
    const int screenWidth = 1136;
    /// <summary>
    /// Degrees of wheel rotation per unit of horizontal drag in OnRotateBall; a drag delta of 20
    /// turns the wheel 2 degrees.
    /// </summary>
    const float piex = 0.1f;

    [SerializeField]
    private GameObject rotateBall;
    [SerializeField]
    private GameObject tempLevel;
    [SerializeField]
    private GameObject levelParent;

    [SerializeField]
    private UISprite mapSpr;
    [SerializeField]
    private UISprite cageSpr;
    [SerializeField]
    private UILabel cageLabel;
    [SerializeField]
    private UISlider bxSlider;

    [SerializeField]
    private GameObject chrObj;
    [SerializeField]
    private GameObject NanaKoObj;
    [SerializeField]
    private GameObject starObj;
    [SerializeField]
    private GameObject goldEntranceBtn;

    [SerializeField]
    private UISpriteAnimation flyStarEff;
    [SerializeField]
    private UISpriteAnimation lockAni;

    /// <summary>
    /// Static, so the endless-mode unlock popup in JudgeEndLessUnlock shows at most once while the
    /// app runs, even if this map is rebuilt.
    /// </summary>
    public static bool hasNoteMap = false;
    /// <summary>
    /// Map the wheel currently faces. OnPressBall and SetMapAngule set it, and the reward handlers
    /// read it to pick which map's stars and reward to use. Being static, it outlives this
    /// component.
    /// </summary>
    public static int rotateMapID = 1;

    [HideInInspector]
    public int mapId = 1;
    [HideInInspector]
    public int levelId = 101;

    /// <summary>
    /// Level points created by LoadMapLevel, in the order LevelManager's dictionary yields them;
    /// GetBossPos and GetBossRotateAngle search it.
    /// </summary>
    List<MapItem> mapItems = new List<MapItem>();

    private void Start()
    {
        // Dragging turns the wheel; releasing sets rotateMapID to the map the wheel now faces.
        UIEventListener.Get(mapSpr.gameObject).onDrag += ((go, delta) =>
        {
            OnRotateBall(delta.x);
        });

        UIEventListener.Get(mapSpr.gameObject).onPress += ((go, press) =>
        {
            if (!press)
                OnPressBall();
        });

        UIEventListener.Get(cageSpr.gameObject).onClick += ((go) =>
        {
            ClickBaoxiang();
        });
        UIEventListener.Get(goldEntranceBtn).onClick += ((go) =>
        {
            ClickGoldEntrance();
        });

        // Both maps are built before FlyNanaKo because its boss lookups scan mapItems, which stays
        // empty until these calls run.
        LoadMapLevel(1);
        LoadMapLevel(2);

        int currmap = 0, currlevel = 0;
        GlobalFunctions.GetCurrLevel(out currmap, out currlevel);

        RefreshMapRwd(currmap);
        FlyNanaKo();
        
        // Sets the wheel angle at once unless there is a star to award, in which case FlyStar
        // animates first and its effect sets the angle when it finishes.
        if (GameState.S.mainmuenuState != MainMenuState.MAP || !GameApp.addStar)
        {
            InitAngule();
        }
        else
        {
            FlyStar();
        }

    }

    /// <summary>
    /// Grants the map reward after the star animation, using the same steps as the reward branch of
    /// ClickBaoxiang but with no notice when stars fall short. UpdateMapRwd marks it claimed, so it
    /// is granted once.
    /// </summary>
    void OpenMapRwdUI()
    {
        if (!UserData.Instance.GetMapRwd(rotateMapID))
        {
            int cntNedd = StageManager.S.dic[rotateMapID].starCnt;
            if(UserData.Instance.GetMapStarsCnt(rotateMapID)>= cntNedd)
            {
                GameObject obj = PanelManager.S.Load(PanelID.PANEL_LEVEL_RWD, 5);
                MapRwdUI mapUi = obj.GetComponent<MapRwdUI>();
                mapUi.Refresh(StageManager.S.dic[rotateMapID].giveChr);

                UserData.Instance.UpdateMapRwd(rotateMapID, 1);

                RefreshMapRwd(rotateMapID);
            }
        }
    }


    /// <summary>
    /// Handles a tap on the reward cage for rotateMapID. It does nothing if the reward is already
    /// claimed and grants it when collected stars reach the map's starCnt (e.g. 30 of 30).
    /// Otherwise it opens a notice panel for that map's reward.
    /// </summary>
    void ClickBaoxiang()
    {
        if (UserData.Instance.GetMapRwd(rotateMapID))
        {
            GlobalFunctions.Log("has get reward");
        }
        else
        {
            //判断星星够不够
            int cntNedd = StageManager.S.dic[rotateMapID].starCnt;
            if (UserData.Instance.GetMapStarsCnt(rotateMapID) >= cntNedd)
            {
                //给奖励
                GameObject obj = PanelManager.S.Load(PanelID.PANEL_LEVEL_RWD, 5);
                MapRwdUI mapUi = obj.GetComponent<MapRwdUI>();
                mapUi.Refresh(StageManager.S.dic[rotateMapID].giveChr);

                UserData.Instance.UpdateMapRwd(rotateMapID, 1);

                // The redraw hides the cage and slider now that the reward is marked claimed.
                RefreshMapRwd(rotateMapID);
            }
            else
            {
                GameObject obj = PanelManager.S.Load(PanelID.PANEL_LEVEL_RWD_NOTICE, 5);
                LevelRwdNotice notice = obj.GetComponent<LevelRwdNotice>();
                if (notice != null)
                {
                    notice.Refresh(StageManager.S.dic[rotateMapID].giveChr, rotateMapID);
                }
                else
                {
                    Debug.LogError("notice is null");
                }

                //提示尚缺多少星星
            }
        }
    }

    void ClickGoldEntrance()
    {
        GameObject o = PanelManager.S.Load(PanelID.PANEL_GOLD_ENTRANCE, 15);
        LevelGoldEntrance level = o.GetComponent<LevelGoldEntrance>();
        level.Refresh();
    }

    /// <summary>
    /// Places chrObj 45 units out from the level point along the point's rotateAngle, converted
    /// from degrees to radians; at angle 90 the offset is (0, 45). It also copies the point's
    /// rotation.
    /// </summary>
    public void SetShin(MapItem item)
    {
        Vector3 pos = item.transform.localPosition;
        pos.x += 45 * Mathf.Cos(item.rotateAngle * Mathf.PI / 180);
        pos.y += 45 * Mathf.Sin(item.rotateAngle * Mathf.PI / 180);
        chrObj.transform.localPosition = pos;
        chrObj.transform.localEulerAngles = item.transform.localEulerAngles;
    }

    /// <summary>
    /// Places NanaKoObj 70 units out from a map's boss point and turns it to -90 plus that point's
    /// angle (angle 90 gives z 0). During the early tutorial it glides over 4 seconds toward map
    /// 1's boss; otherwise it jumps to the current map's boss.
    /// </summary>
    public void FlyNanaKo()
    {
        if (UserData.Instance.baseData.uiTutorialProgress < 1 && TutorialUI.tStep<4)
        {
            Vector3 pos = GetBossPos(1);
            float angle = GetBossRotateAngle(1);
            pos.x += 70 * Mathf.Cos(angle * Mathf.PI / 180);
            pos.y += 70 * Mathf.Sin(angle * Mathf.PI / 180);
            TweenPosition.Begin(NanaKoObj, 4, pos);
            NanaKoObj.transform.localEulerAngles = new Vector3(0, 0, -90 + angle);
        }
        else
        {
            int currm, currl;
            GlobalFunctions.GetCurrLevel(out currm, out currl);
            Vector3 pos = GetBossPos(currm);
            float angle = GetBossRotateAngle(currm);
            NanaKoObj.transform.localEulerAngles = new Vector3(0, 0, -90 + angle);
            pos.x += 70 * Mathf.Cos(angle * Mathf.PI / 180);
            pos.y += 70 * Mathf.Sin(angle * Mathf.PI / 180);
            NanaKoObj.transform.localPosition = pos;
        }
    }


    /// <summary>
    /// Turns the wheel by a drag delta, keeping it between 0 and 90 degrees. Unity reports angles
    /// in 0..360, so an angle past 340 while dragging right, or between 90 and 300 while dragging
    /// left, counts as overshoot and is tweened back to 0 or 90 over 0.4 s.
    /// </summary>
    public void OnRotateBall(float delta)
    {
        Vector3 wheelpos = mapSpr.transform.parent.localEulerAngles;
        if (delta > 0 && wheelpos.z > 340)
        {
            wheelpos.z = 0;
            UITweener t = TweenRotation.Begin(mapSpr.transform.parent.gameObject, 0.4f, Quaternion.Euler(wheelpos));
            t.method = UITweener.Method.Linear;
            return;
        }
        else if (delta < 0 && wheelpos.z > 90 && wheelpos.z < 300)
        {
            wheelpos.z = 90;
            UITweener t = TweenRotation.Begin(mapSpr.transform.parent.gameObject, 0.4f, Quaternion.Euler(wheelpos));
            t.method = UITweener.Method.Linear;
            return;
        }

        // A positive delta lowers the angle. Example: z 359.5 with delta 10 gives 358.5, read as
        // -1.5 and applied; delta 30 gives -3.5, which falls outside -2..92, so the drag step is
        // dropped.
        float angledelta = delta * piex;

        //向左滑
        wheelpos.z -= angledelta;
        // A wheel just below 0 reads near 360: it is taken as the small negative angle it is.
        if (wheelpos.z > 180)
            wheelpos.z -= 360;

        // A step landing beyond the 2-degree margin is ignored rather than clamped.
        if (wheelpos.z < -2 || wheelpos.z > 92)
        {
            return;
        }

        mapSpr.transform.parent.localEulerAngles = wheelpos;
    }

    public void OnPressBall()
    {
        Vector3 wheelpos = mapSpr.transform.parent.localEulerAngles;
        // An angle below 45 (or just under 360) selects map 1, and 45 to 135 selects map 2;
        // exactly 0 or 45 leaves rotateMapID as it was.
        if ((wheelpos.z > 0 && wheelpos.z < 45) || wheelpos.z > 358)
        {
            rotateMapID = 1;
            RefreshMapRwd(1);
        }
        else if (wheelpos.z > 45 && wheelpos.z < 135)
        {
            rotateMapID = 2;
            RefreshMapRwd(2);
        }
    }


    public void RefreshFree()
    {
        var items = transform.GetComponentsInChildren<MapItem>();
        foreach (var i in items)
            i.RefreshFree();
    }

    /// <summary>
    /// Shows and plays the star effect once. Its end callback runs SetMapAngule, so the wheel turns
    /// to the current level only after the effect finishes.
    /// </summary>
    void PlayEff()
    {
        flyStarEff.GetComponent<UISprite>().enabled = true;
        flyStarEff.PlaySingle();
        flyStarEff.playComeEnd = SetMapAngule;
    }

    void InitAngule()
    {
        SetMapAngule();
    }


    /// <summary>
    /// Turns the wheel to show the current level. Level ids hold the map in the hundreds (203 is
    /// map 2, level 3). Map 1 levels from 6 up span 0 to 45 degrees: 109 gives (9-6)*45/6 = 22 with
    /// integer division. Map 2 levels up to 6 span 45 to 90: 203 gives 22+45 = 67. Other levels
    /// leave the angle unchanged.
    /// </summary>
    public void SetMapAngule()
    {
        int levelid, mapid;
        GlobalFunctions.GetCurrLevel(out mapid, out levelid);
        GlobalFunctions.Log("calratra====>map" + mapid + "&&" + levelid);
        rotateMapID = mapid;

        if (levelid / 100 == 1)
        {
            int lid = levelid - 100;
            if (lid >= 6)
            {
                int an = (lid - 6) * 45 / 6;
                mapSpr.transform.parent.localEulerAngles = new Vector3(0, 0, an);
                rotateMapID = mapid;
                GlobalFunctions.Log("calratra====>map test:" + an);
            }
        }
        else if (levelid / 100 == 2)
        {
            int lid = levelid - 200;
            if (lid <= 6)
            {
                int an = (lid - 0) * 45 / 6 + 45;
                mapSpr.transform.parent.localEulerAngles = new Vector3(0, 0, an);
                rotateMapID = mapid;
                GlobalFunctions.Log("calratra====>map test:" + an);
            }
        }
    }

    /// <summary>
    /// Turns the wheel to the map of GameApp.lastLevelId (level 205 gives 90*(2-1) = 90; type 4
    /// levels use 0). It then flies starObj for 1.2 s from that level's position, offset by
    /// rotateBall, to a fixed point. On arrival it plays the effect, tries the map reward and hides
    /// the star.
    /// </summary>
    public void FlyStar()
    {
        var model = LevelManager.S.dic[GameApp.lastLevelId];
        if (model.type == 4)
        {
            mapSpr.transform.parent.localEulerAngles = Vector3.zero;
        }
        else
        {
            mapSpr.transform.parent.localEulerAngles = new Vector3(0, 0, 90 * (GameApp.lastLevelId / 100 - 1));
        }
        starObj.SetActive(true);
        Vector3 pos = GetLevelPos(GameApp.lastLevelId);


        pos += rotateBall.transform.localPosition;

        starObj.transform.position = pos;

        TweenPosition tween = TweenPosition.Begin(starObj, 1.2f, new Vector3(490, 130, 0));
        // from is set explicitly so the tween starts at the level point rather than wherever
        // starObj last was.
        tween.from = pos;
        tween.onFinished = ((t) =>
        {
            PlayEff();
            OpenMapRwdUI();
            starObj.SetActive(false);
        });
    }

    /// <summary>
    /// Creates a level point from tempLevel under levelParent for each level id whose hundreds
    /// digit is mapid, skipping type 4 levels. Each point gets its id and the current level id. The
    /// endless unlock check runs first with that same current level.
    /// </summary>
    public void LoadMapLevel(int mapid)
    { 
        List<int> maps = GetMapList(mapid); ;

        int mapLocked = 0, levelLocked = 0;
        GlobalFunctions.GetCurrLevel(out mapLocked, out levelLocked);
        JudgeEndLessUnlock(mapLocked, levelLocked);

        for (int i = 0; i < maps.Count; i++)
        {
            LevelModel m = LevelManager.S.dic[maps[i]];
            if (m!=null && m.type == 4)
                continue;

            GameObject level = NGUITools.AddChild(levelParent, tempLevel);
            MapItem item = level.GetComponent<MapItem>();
            if (item != null)
            {
                item.Refresh(maps[i], levelLocked);
            }
            else
            {
                Debug.LogError("level point component is null!");
            }
            mapItems.Add(item);
        }
    }

    /// <summary>
    /// Returns the position of the first type 2 level on the given map at or after the current
    /// level id, in mapItems order. It returns Vector3.zero if there is none, e.g. while mapItems
    /// is still empty.
    /// </summary>
    Vector3 GetBossPos(int map)
    {
        int mlevel, llevel;
        GlobalFunctions.GetCurrLevel(out mlevel, out llevel);

        for (int i = 0; i < mapItems.Count; i++)
        {
            if (mapItems[i].levelid / 100 == map && llevel <= mapItems[i].levelid)
            {
                LevelModel m = LevelManager.S.dic[mapItems[i].levelid];
                if (m != null && m.type == 2)
                {
                    return mapItems[i].transform.localPosition;
                }
            }
        }
        return Vector3.zero;
    }

    /// <summary>
    /// Same search as GetBossPos, returning that point's rotateAngle, or 0 if none is found.
    /// </summary>
    float GetBossRotateAngle(int map)
    {
        int mlevel, llevel;
        GlobalFunctions.GetCurrLevel(out mlevel, out llevel);

        for (int i = 0; i < mapItems.Count; i++)
        {
            if (mapItems[i].levelid / 100 == map && llevel <= mapItems[i].levelid)
            {
                LevelModel m = LevelManager.S.dic[mapItems[i].levelid];
                if (m != null && m.type == 2)
                {
                    return mapItems[i].rotateAngle;
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// Finds the level's configured x and y by scanning the dictionary; an unknown id gives
    /// Vector3.zero.
    /// </summary>
    Vector3 GetLevelPos(int levelid)
    {
        foreach (var kv in LevelManager.S.dic)
        {
            if (kv.Key == levelid)
            {
                return new Vector3(kv.Value.x, kv.Value.y, 0);
            }
        }
        return Vector3.zero;
    }

    /// <summary>
    /// Decides endless-mode unlock from the current level. The popup test runs before the flag is
    /// rewritten, so it sees the stored value: reaching level 106 with endlessUnlock still 0 shows
    /// the popup once. Confirming the popup closes all panels and plays the lock effect.
    /// </summary>
    void JudgeEndLessUnlock(int map, int level)
    {
        if(level % 100 == 6 && map == 1 && GameMap.hasNoteMap == false && UserData.Instance.baseData.endlessUnlock == 0)
        {
            GameMap.hasNoteMap = true;
            MessagePopup.PopupMessage("无尽跑酷模式已解锁！", false, null, delegate
            {
                PanelManager.S.UnLoadAll();
                MainMenuCommon.S.ShowBase(true);

                GameBaseUI skyUI = FindObjectOfType<GameBaseUI>();
                if (skyUI != null)
                {
                    skyUI.ShowLockEff();
                }
            }, CertainType.NORMAL);
        }

        // Unlocked from map 2 on, or from level 6 of map 1: 106 gives 6 > 5, so it is unlocked,
        // while 105 gives 0. The flag is rewritten and saved on every call.
        if (map > 1 || level % 100 > 5)
        {
            UserData.Instance.baseData.endlessUnlock = 1;
        }
        else
        {
            UserData.Instance.baseData.endlessUnlock = 0;
        }

        UserData.Instance.RefreshBase();
    }


    /// <summary>
    /// Shows the map's star progress on the cage. The cage and slider are hidden once the reward is
    /// claimed; otherwise the map's cage sprite shows. The label and slider always update, so 12 of
    /// 30 stars shows "12/30" and 0.4.
    /// </summary>
    void RefreshMapRwd(int map)
    {
        GlobalFunctions.Log("calratra====>RefreshMapRwd:" + map);
        int mapCnt = StageManager.S.dic[map].starCnt;
        int hasCnt = UserData.Instance.GetMapStarsCnt(map);

        bool isHas = UserData.Instance.GetMapRwd(map);
        if (isHas == true)
        {
            cageSpr.enabled = false;
            bxSlider.gameObject.SetActive(false);
        }
        else
        {
            bxSlider.gameObject.SetActive(true);
            cageSpr.enabled = true;
            cageSpr.spriteName = StageManager.S.dic[map].cage;
            cageSpr.MakePixelPerfect();
        }
        cageLabel.text = hasCnt + "/" + mapCnt;
        // The cast to float avoids integer division (12/30 would be 0); a starCnt of 0 yields
        // infinity or NaN rather than an exception.
        bxSlider.sliderValue = ((float)hasCnt / mapCnt);
    }

    void GoLevel1()
    {
        levelId = 101;
        GoLevel();
    }
    void GoLevel2()
    {
        levelId = 102;
        GoLevel();
    }

    void GoSpecialEntrUI()
    {
        // Shows a grant of 5 and adds the same 5 to entrainceNum, saved by RefreshBase.
        GetItemUI.ShowEntrance(5);
        // 出门牌券
        UserData.Instance.baseData.entrainceNum += 5;
        UserData.Instance.RefreshBase();
    }

    /// <summary>
    /// Opens the ready panel for levelId, records it in GameApp.levelId and removes the map panel.
    /// GoLevel1 and GoLevel2 set levelId before calling it.
    /// </summary>
    public int GoLevel()
    {
        var obj = PanelManager.S.Load(PanelID.PANEL_LEVEL_READY);
        var ready = obj.GetComponent<LevelReadyUI>();
        if (ready != null)
        {   
            ready.Refresh(LevelManager.S.dic[levelId]);
        }


        GameApp.levelId = levelId;
        PanelManager.S.Remove(PanelID.PANEL_LEVEL_MAP);
        return levelId;
    }

    /// <summary>
    /// Shows the lock animation's parent, plays the animation once and hides the parent again when
    /// it ends.
    /// </summary>
    public void ShowLockEff()
    {
        lockAni.transform.parent.gameObject.SetActive(true);
        lockAni.PlaySingle();
        lockAni.playComeEnd = () => { lockAni.transform.parent.gameObject.SetActive(false); };
    }

    /// <summary>
    /// Distinct map ids (level id / 100) in dictionary order.
    /// </summary>
    int[] GetMaps()
    {
        List<int> res = new List<int>();
        foreach (var kv in LevelManager.S.dic)
        {
            int mapId = kv.Key / 100;
            if(!res.Contains(mapId))
            {
                res.Add(mapId);
            }
        }
        return res.ToArray();
    }

    /// <summary>
    /// Counts the levels whose id falls in mapId's hundreds.
    /// </summary>
    int GetMapCnt(int mapId)
    {
        int res = 0;
        foreach(var kv in LevelManager.S.dic)
        {
            if (kv.Key/100 == mapId)
                res++;
        }
        return res;
    }


    /// <summary>
    /// Level ids of one map in dictionary order; this order becomes the order of mapItems.
    /// </summary>
    List<int> GetMapList(int mapId)
    {
        List<int> res = new List<int>();
        foreach (var kv in LevelManager.S.dic)
        {
            if (kv.Key / 100 == mapId)
                res.Add(kv.Key);
        }
        return res;
    }

}
