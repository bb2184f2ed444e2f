/*
 * Runs the title screen's login and scene selection. When the last logo finishes, ShowShin shows
 * two sprites and starts Login_GameServer. That coroutine waits one frame and checks the server
 * connection, running registration if needed or resetting the active parameters when offline, then
 * starts LoadNext either way. LoadNext runs once and picks the opening or main menu scene from the
 * tutorial progress. It then sets the payment and hint flags and calls RefreshBase.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class TitleBGScript : MonoBehaviour {

    [SerializeField]
    UISprite sp_shin;
    [SerializeField]
    UISprite sp_rotate;
    bool check_v;

    [SerializeField]
    SDKChannel sdk_chanel = SDKChannel.BAIDU13744;

    bool findNewVersion = false;

    /// <summary>
    /// Set by the first LoadNext call and never cleared, so only one scene load is started per
    /// instance.
    /// </summary>
    bool load = false;

    private static MessagePopup.OnPopupCancel lg;
    // Use this for initialization
    void Start()
    {
        Application.targetFrameRate = GameApp.targetFrame;
        GamePlay.TITLE_STARTED = true;

        UserData ud = UserData.Instance;
    }

    // Update is called once per frame
    void Update()
    {
        // Time.time counts seconds since startup, so this logs on every frame between 8 and 9
        // seconds, not just once.
        if (Time.time > 8 && Time.time < 9)
        {
            Debug.LogError("time out..");
        }

    }

    public void ShowShin()
    {
        sp_rotate.gameObject.SetActive(true);
        sp_shin.gameObject.SetActive(true);

        StartCoroutine(Login_GameServer());
    }

    private IEnumerator DownloadAsset() {
        string url = "http://203.0.113.10/shin/Android/notice/noticeWall11.assetbundle";

        using (WWW asset = new WWW(url)) { 
            yield return asset;

            AssetBundle bundle = asset.assetBundle;
        }
    }
    private IEnumerator Login_GameServer()
    {
        GlobalFunctions.Log("step1 login");
        // The connection check waits until the end of the current frame.
        yield return new WaitForEndOfFrame();
        GlobalFunctions.Log("step2 yield login");

        if (GameServer.checkConnection())
        {
            GlobalFunctions.Log("step6 check end"+UserData.Instance.baseData.isRegister);
            // Registration runs only when IsGoRegister reports it is needed. LoadNext starts
            // either way.
            if (LoginUtils.Instance.IsGoRegister())
            {
                LoginUtils.Instance.OnGoRegister();
            }
            StartCoroutine(LoadNext());
        }
        else
        {
            Debug.LogError("............offline..................");
            UserData.Instance.baseData.ResetActivePara();
            StartCoroutine(LoadNext());
        }
    }

    void DownloadVersion(WWW www)
    {
        if (!string.IsNullOrEmpty(www.error))
        {
            check_v = true;

            Debug.LogError("www error: " + www.error);
            return;
        }
        UserData ud = UserData.Instance;
        Dictionary<string, object> dic = MiniJSON.Json.Deserialize(www.text) as Dictionary<string, object>;

        // version이 있을시 버젼을 강제로 업데이트를 한다.
        if (dic.ContainsKey("r"))
        {
            string s = dic["val"].ToString();
            int no = ud.baseData.versionNo;
            int.TryParse(s.Split(',')[0], out no);

            if(ud.baseData.versionNo < no)
            {
                findNewVersion = true;
                MessagePopup.PopupMessage("检查到新版本 是否更新", true, delegate 
                {
                    ud.baseData.versionNo = no;
                    ud.RefreshBase();

                    Application.OpenURL(s.Split(',')[1]);
                }, delegate { 
                    using (AndroidJavaClass jc1 = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                    {
                        using (AndroidJavaObject currentActivity = jc1.GetStatic<AndroidJavaObject>("currentActivity"))
                        {
                            GlobalFunctions.Log("app====>run here ShinActivityFinish");
                            currentActivity.Call("ShinActivityFinish", "QuitGame");
                        }
                    }
                    Application.Quit();
                }, CertainType.NORMAL);
            }
        }

        check_v = true;
    }

    private IEnumerator LoadNext()
    {
        
        if(load)
            yield break;
        
        load = true;
        // The account, run time and login log are recorded before the scene is chosen.
        SdkUtils.Instance.ShinSetTDGAAccount();
        GameApp.CheckRunTime(GlobalFunctions.GetFormatTime());

        PLog.Write(LogType.OTHER, PLog.OnLoginGame());

        yield return new WaitForEndOfFrame();
        if (UserData.Instance.baseData.tutorialProgress < 1)
        {
            GameApp.isTutor = true;
            // A tutorial player with no deck gets a two-character deck: CHR_DEFAULT as leader and
            // CHR_Nene second.
            if (GameApp.player_deck == null || GameApp.player_deck.Count <= 0)
            {
                GameApp.player_deck = new List<PlayDeckData>();
                GameApp.player_deck.Add(new PlayDeckData(PlayerCharacter.CHR_DEFAULT));
                GameApp.player_deck.Add(new PlayDeckData(PlayerCharacter.CHR_Nene));
            }

            // firstLogin is cleared and RefreshBase is called before the opening scene loads, so
            // the opening is chosen only while firstLogin is 1.
            if (UserData.Instance.baseData.firstLogin == 1)
            {
                UserData.Instance.baseData.firstLogin = 0;
                UserData.Instance.RefreshBase();
                GameApp.LoadScene_Opening();
            }
            else
            {
                GameApp.LoadScene_MainMenu();
            }
        }
        else
        {
            // Players past the main tutorial still get isTutor set until uiTutorialProgress
            // reaches 1.
            if(UserData.Instance.baseData.uiTutorialProgress < 1)
            {
                GameApp.isTutor = true;
            }
            GameApp.LoadScene_MainMenu();
        }

        PayUtils.Instance.sdkInfoReq();
        //daily payment remain
        //not yet paied
        if (UserData.Instance.exData1.limitPayType == 1)
        {
            UserData.Instance.exData1.limitPayType = 2;
        }
        //already paied
        else
        {
            UserData.Instance.exData1.limitPayType = 1;
        }
        //再挑战无尽模式提示之前 和之后 游戏开始提示只提示一次
        UserData.Instance.exData1.isEndlessStartFirst = true;
        UserData.Instance.exData1.isLevelStartFirst = true;
        //角色升级提示 只提示一次
        UserData.Instance.exData1.isLvupFirst = true;
        //主角选择提示 只提示一次
        UserData.Instance.exData1.isChrSelectFirst_level = true;
        UserData.Instance.exData1.isChrSelectFirst_endless = true;
        UserData.Instance.exData1.isChrSelectFirst_endless2 = true;
        // A single RefreshBase call is made after all the flag changes above.
        UserData.Instance.RefreshBase();

    }
}
