/*
 * Shows notice images one at a time in a single HTTP image view. In tutor mode, RefreshTutor
 * resets the index and requests the notice list. OnNotice parses the list into allNoticeArray and
 * shows the first image, and each click on the collider moves to the next one. When the list runs
 * out, the static end flag is set and the panel is removed. Refresh(string) instead shows one
 * given URL, and any click closes the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using MiniJSON;

public class NoticeUI : MonoBehaviour
{
    [SerializeField]
    private HttpImageView view;
    [SerializeField]
    private BoxCollider collider;

    private string[] urls;
    private int index;
    [HideInInspector]
    public static bool end = false;

    private bool isTutor = true;

    private List<Notice> allNoticeArray = new List<Notice>();
    void Start()
    {
        UIEventListener.Get(collider.gameObject).onClick += (go) =>
        {
            if (isTutor)
            {
                // index already points past the notice on screen because RefreshNotice
                // post-increments it; with 3 notices, the first display leaves index at 1, and the
                // third click finds index 3 and closes.
                if (index >= allNoticeArray.Count)
                {
                    end = true;
                    PanelManager.S.Remove(PanelID.PANEL_NOTICEUI);
                }
                else
                {
                    RefreshNotice();
                }
            }else
            {
                PanelManager.S.Remove(PanelID.PANEL_NOTICEUI);
            }
        };
    }

    void LoadBasicGift(WWW www)
    {
        Dictionary<string, object> dict = Json.Deserialize(www.text) as Dictionary<string, object>;

        if (dict.ContainsKey("reslut"))
        {
            string result = dict["reslut"].ToString();
            // Only a result of "1" opens the basic reward panel; any other value, or a missing
            // key, does nothing.
            if (result.Equals("1"))
            {
                PanelManager.S.Load(PanelID.PANEL_BASIC_RWD, 5, true);
            }
        }
    }

    public void RefreshTutor()
    {
        isTutor = true;
        Init();
    }

    public void Refresh(string url)
    {
        isTutor = false;
        view.transform.localScale = new Vector3(85, 55, 1);        
        view.url = url;
        view.httpRepond = (para) =>
        {
            // In single-URL mode a response of 0 closes the panel, and any other response calls
            // PlayShakeEff.
            if (para == 0)
            {
                PanelManager.S.Remove(PanelID.PANEL_NOTICEUI);
            }
            else
            {
                PlayShakeEff();
            }
        };
    }

    void Init()
    {
        end = false;
        index = 0;
        // The reply is handled in OnNotice; index is reset before the request because
        // RefreshNotice reads it.
        GameServer.Instance.GetNotice(1, OnNotice);
    }

    void OnNotice(WWW www)
    {
        if (www.error == null)
        {
            Dictionary<string, object> dict = Json.Deserialize(www.text) as Dictionary<string, object>;

            ReadNoticeData(dict["data"] as List<object>);
            RefreshNotice();
        }
        else
        {
            // A failed request ends the sequence and closes the panel instead of leaving it empty.
            Debug.LogError("notice is null  " + www.text);
            end = true;
            PanelManager.S.Remove(PanelID.PANEL_NOTICEUI);
        }

    }
    void RefreshNotice()
    {
        end = false;
        if (allNoticeArray.Count > 0)
        {
            view.transform.localScale = new Vector3(85, 55, 1);
            // The post-increment leaves index on the next notice, which the click handler compares
            // with the count.
            string url = allNoticeArray[index++].url;
            view.url = url;
            view.httpRepond = (para) =>
            {
                // A response of 0 from the image view ends the whole sequence, not just this
                // notice.
                if (para == 0)
                {
                    end = true;
                    PanelManager.S.Remove(PanelID.PANEL_NOTICEUI);
                }
                else
                {
                    GlobalFunctions.Log("download picture success");
                }
            };
            PlayShakeEff();
        }
        else
        {
            Debug.LogWarning("all notice array is null");
            end = true;
            PanelManager.S.Remove(PanelID.PANEL_NOTICEUI);
        }
    }
    public void ReadNoticeData(List<object> notice_list)
    {
        // Clearing first means each fetch replaces the list; each element is cast to a dictionary,
        // and only notices that readNoticeItemData accepts are kept, so the list can be shorter
        // than the reply.
        allNoticeArray.Clear();
        foreach (Dictionary<string, object> item in notice_list)
        {
            Notice notice = new Notice();
            if (notice.readNoticeItemData(item))
            {
                allNoticeArray.Add(notice);
            }
        }
    }

    void PlayShakeEff()
    {
    }
}
