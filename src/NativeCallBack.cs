using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Receives the payment SDK's answers on UserData's object. charList holds unlocked characters
/// waiting to be shown.
/// </summary>
public class NativeCallBack : MonoBehaviour
{
    public static List<PlayerCharacter> charList = new List<PlayerCharacter>();

    public void DKOnPaySupergiftSuccess(PayWay way, string diamond, string order, string info)
    {
        UserData ud = UserData.Instance;
        ud.baseData.sumDiamondNum += int.Parse(diamond);
        ud.baseData.getSuperGift = 1;
        ud.RefreshBase();
        GameAlert.Show("钻石增加" + diamond);
    }

    /// <summary>
    /// The answer is "id|para|result"; result 0 means paid, and only then is anything granted.
    /// </summary>
    public void DKOnPayResult(string answer)
    {
        string[] s = answer.Split('|');
        int id = int.Parse(s[0]);
        int para = int.Parse(s[1]);
        int result = int.Parse(s[2]);
        if (id >= 3346 && id <= 3348)
        {
            LevelReadyUI ready = FindObjectOfType<LevelReadyUI>();
            if (ready != null)
            {
                ready.OnMaxPayCall(result, para);
            }
            return;
        }
        if (result != 0)
        {
            return;
        }
        if (id == 2161)
        {
            DKOnPaySupergiftSuccess(PayWay.ANDROID, para.ToString(), string.Empty, string.Empty);
            return;
        }
        UserData ud = UserData.Instance;
        ud.baseData.sumDiamondNum += para;
        if (id == LimitTimeGiftUI.PAY_IDS[(int)LimitTimeGiftUI.LimitTimeType.CHR])
        {
            ud.exData1.getChrGift = 1;
        }
        else if (id == LimitTimeGiftUI.PAY_IDS[(int)LimitTimeGiftUI.LimitTimeType.ITEM])
        {
            ud.baseData.getItemGift = 1;
            ud.AddItemCnt(507, 5);
        }
        else if (id == LimitTimeGiftUI.PAY_IDS[(int)LimitTimeGiftUI.LimitTimeType.TIME1])
        {
            // The character is unlocked by the reward panel's buttons.
            GameObject panel = PanelManager.S.Load(PanelID.PANEL_LEVEL_RWD, 20, true);
            panel.GetComponent<MapRwdUI>().Refresh(PlayerCharacter.CHR_Shin_Astronaut);
        }
        ud.RefreshBase();
    }
}
