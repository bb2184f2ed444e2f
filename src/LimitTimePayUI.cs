/*
 * Shows one of two limited-time gift buttons, plus a countdown label, based on the saved
 * limitPayType, whether one character is unlocked and whether the character gift was received.
 * Start reads the saved type, picks the visible button and wires each button to open its gift
 * panel. Update polls the saved type every frame, re-runs RefreshUI when it changes, and redraws
 * the label from the shared ShowFPS.limitPayLeftTime counter, which RefreshUI can reset.
 */
using UnityEngine;

public class LimitTimePayUI : MonoBehaviour
{


    [SerializeField]
    private GameObject timeLabel;
    [SerializeField]
    private GameObject limitGiftBtn1;
    [SerializeField]
    private GameObject limitGiftBtn2;
    [HideInInspector]
    private UILabel timeLabelText;
    [HideInInspector]
    private int limitPayType = 1;

    private void Start()
    {
        limitPayType = UserData.Instance.exData1.limitPayType;
        // RefreshUI does not read timeLabelText, so it can run before the label lookup below.
        RefreshUI();
        if (timeLabel != null)
        {
            timeLabelText = timeLabel.GetComponent<UILabel>();
        }
        UIEventListener.Get(limitGiftBtn1).onClick += delegate (GameObject go) {
            GameObject panel = PanelManager.S.Load(PanelID.PANEL_TIMEGIFT, (int)UIDepth.DEPTH_DIALOG);
            LimitTimeGiftUI ui = panel.gameObject.GetComponent<LimitTimeGiftUI>();
            // The type must be set before RefreshLimitTimeUI so the panel draws for TIME1.
            ui.limitTimeType = LimitTimeGiftUI.LimitTimeType.TIME1;
            ui.RefreshLimitTimeUI();
        };
        UIEventListener.Get(limitGiftBtn2).onClick += delegate (GameObject go) {
            GameObject panel = PanelManager.S.Load(PanelID.PANEL_CHARGIFT, (int)UIDepth.DEPTH_DIALOG);
        };

    }
    private void Update()
    {
        // Polling comparison: RefreshUI only runs on a change, so the countdown resets inside it
        // happen once per change, not every frame.
        if (limitPayType != UserData.Instance.exData1.limitPayType)
        {
            limitPayType = UserData.Instance.exData1.limitPayType;
            RefreshUI();
        }
        // Redrawn every frame so the label follows ShowFPS.limitPayLeftTime as it changes.
        timeLabelText.text = ParseTimeMax(ShowFPS.limitPayLeftTime);
    }

    /// <summary>
    /// Decision table: character unlocked and gift received hides everything; only one of the two
    /// shows the other offer and resets the countdown; neither falls back to limitPayType, where 1
    /// shows button 1 and any other value shows button 2.
    /// </summary>
    public void RefreshUI()
    {
        bool havec = UserData.Instance.FindCharacter(PlayerCharacter.CHR_Shin_Astronaut).unlockCheck;
        bool recvc = UserData.Instance.exData1.getChrGift == 1;
        if (havec && recvc)
        {
            limitGiftBtn1.SetActive(false);
            limitGiftBtn2.SetActive(false);
            timeLabel.SetActive(false);
        }
        else if (havec)
        {
            // ParseTimeMax renders 216000 as 60:00:00.
            ShowFPS.limitPayLeftTime = 216000;
            limitGiftBtn1.SetActive(false);
            limitGiftBtn2.SetActive(true);
        }
        else if(recvc)
        {
            ShowFPS.limitPayLeftTime = 216000;
            limitGiftBtn1.SetActive(true);
            limitGiftBtn2.SetActive(false);
        }
        else if(limitPayType == 1)
        {
            limitGiftBtn1.SetActive(true);
            limitGiftBtn2.SetActive(false);
        }       
        else
        {
            limitGiftBtn1.SetActive(false);
            limitGiftBtn2.SetActive(true);
        }
    }
    /// <summary>
    /// Formats as mm:ss with minutes not capped at 60, for example 3725 gives 62:05.
    /// </summary>
    string ParseTime(int time)
    {
        int irs = time % 60;
        string rStr = "";
        if (irs < 10)
        {
            rStr = "0" + irs;
        }
        else
        {
            rStr = irs.ToString();
        }
        int im = time / 60;
        string mStr = "";
        if (im < 10)
        {
            mStr = "0" + im;
        }
        else
        {
            mStr = im.ToString();
        }
        return mStr + ":" + rStr;
    }

    /// <summary>
    /// Formats as hh:mm:ss, for example 3725 gives h=1, remainder 125, minutes 2, seconds 5, shown
    /// as 01:02:05; hours of 100 or more print with extra digits.
    /// </summary>
    string ParseTimeMax(int time)
    {
        int h = time / 3600;
        string hStr = "";
        if (h < 10)
        {
            hStr = "0" + h;
        }
        else
        {
            hStr = h.ToString();
        }
        int im = time % 3600;
        int iffm = im / 60;
        string ffmStr = "";
        if (iffm < 10)
        {
            ffmStr = "0" + iffm;
        }
        else
        {
            ffmStr = iffm.ToString();
        }

        int ims = im % 60;
        string msStr = "";
        if (ims < 10)
        {
            msStr = "0" + ims;
        }
        else
        {
            msStr = ims.ToString();
        }
        return hStr + ":" + ffmStr + ":" + msStr;
    }
}
