/*
 * Popup telling the player how many more map stars earn a given character. Refresh shows the
 * character and the star shortfall, and the close button removes the panel through PanelManager.
 */
using System.Collections.Generic;

using UnityEngine;

public class LevelRwdNotice : MonoBehaviour
{
    #region editor
    [SerializeField]
    UILabel titleLabel;
    [SerializeField]
    Body body;
    [SerializeField]
    GameObject closeObj;
    #endregion
    void Start()
    {
        UIEventListener.Get(closeObj).onClick += delegate(GameObject g)
        {
            CloseRwdUI();
        };
    }
    private void CloseRwdUI()
    {
        PanelManager.S.Remove(PanelID.PANEL_LEVEL_RWD_NOTICE);
    }
    /// <summary>
    /// The shortfall is the stage's starCnt minus the stars earned on that map: a need of 30 with
    /// 22 earned shows 8.
    /// </summary>
    public void Refresh(PlayerCharacter chr,int map)
    {
        body.Refresh(chr);
        int need = StageManager.S.dic[map].starCnt;
        int cur = UserData.Instance.GetMapStarsCnt(map);
        titleLabel.text = "当前你还差" + (need - cur) + "个星星你就可以获得：";

    }
}
