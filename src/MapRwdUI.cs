/*
 * Reward panel for a character unlock. Both buttons mark the shown character as checked and close
 * the panel. OK then shows the next character waiting in NativeCallBack.charList, one per panel.
 * Share posts a WeChat message with the player's percentile.
 */
using UnityEngine;
using System.Collections.Generic;


public class MapRwdUI: MonoBehaviour
{
    //UI元素
    [SerializeField]
    GameObject btn_ok;
    [SerializeField]
    GameObject btn_share;
    [SerializeField]
    UISprite label;
    [SerializeField]
    Body body;

    void Start()
    {
        UIEventListener.Get(btn_ok).onClick += delegate (GameObject g)
        {

            UserData.Instance.FindCharacter(body.chr).unlockCheck = true;
            UserData.Instance.RefreshChrInfo(body.chr);

            PanelManager.S.Remove(PanelID.PANEL_LEVEL_RWD);

            // Unlocks are shown one at a time: the panel is reopened with the shake effect for the
            // head of the queue, and that entry is then dequeued.
            if (NativeCallBack.charList != null && NativeCallBack.charList.Count > 0)
            {
                GameObject gg = PanelManager.S.Load(PanelID.PANEL_LEVEL_RWD, 20, true);
                gg.GetComponent<MapRwdUI>().Refresh(NativeCallBack.charList[0]);
                NativeCallBack.charList.RemoveAt(0);
            }
        };
        UIEventListener.Get(btn_share).onClick += delegate (GameObject g)
        {

            PanelManager.S.Remove(PanelID.PANEL_LEVEL_RWD);
            UserData.Instance.FindCharacter(body.chr).unlockCheck = true;
            UserData.Instance.RefreshChrInfo(body.chr);
            int total = LoginUtils.Instance.CurrentUserInfo.gameTotalUser; //当前游戏总排名 WORLDRANK
            int review = UserData.Instance.baseData.lastWorldRank;
            // Percent of players ranked below the player, truncated: with 1000 players and rank
            // 250, the result is 100 * 750 / 1000 = 75.
            int percent = (int)(100f * (total - review) / total);
            string str = string.Format("竟然击败全国{0}%的玩家，我果然是最萌的，快来和我一起玩吧！", percent);
            SdkUtils.Instance.WeixinWebPageShare(str);
        };
    }

    public void Refresh(PlayerCharacter chr)
    {
        // Character models are keyed by the enum's integer value.
        CharacterModel charData = CharacterManager.S.dic[(int)chr];
        if (charData != null)
        {
            label.spriteName = charData.label_name;

            body.Refresh(chr);

            ChrSoundManager.S.Play(chr, ChrSndType.SND_INTRO);
        }
        else
        {
            Debug.LogError("CHR IS NULL "+chr);
        }
    }
}
