/*
 * A character card showing a body, a lock overlay and an optional pet sprite, which opens the
 * character selector when tapped. In level mode a tap is refused if the current map has no stage
 * entry or if the card holds the map's stage character. In other modes the slot chosen in MainMenu
 * must be unlocked. Both paths offer the character gift panel once, then clear and save their
 * first-time flag.
 */
using System;

using UnityEngine;

public class LevelSelChrItem : MonoBehaviour
{
    #region publci properties
    [SerializeField]
    public Body body;
    [SerializeField]
    public UISprite petSpr;
    [SerializeField]
    LockUI lockUI;
    /// <summary>
    /// Card number passed to Body.SetCard when the slot is locked or empty.
    /// </summary>
    [SerializeField]
    private int index;
    #endregion

    [SerializeField]
    PlayerCharacter playerChr = PlayerCharacter.CHR_Nene;
    bool isUnlock = true;

    #region public methods
    void Start()
    {
        this.petSpr.enabled = false;
    }
    /// <summary>
    /// NGUI sends OnClick when the card's collider is tapped, so SetCollider(false) effectively
    /// disables this handler.
    /// </summary>
    void OnClick()
    {
        if (GameApp.gameMode == GameMode.LevelModel)
        {
            int mode;
            int m;
            GlobalFunctions.GetCurrLevel(out mode, out m);
            if (!StageManager.S.dic.ContainsKey(mode))
            {
                GameAlert.Show("当前角色为场景角色 不能切换！");
                return;
            }
            if (StageManager.S.dic[mode].character == (int)playerChr)
            {
                GameAlert.Show("当前角色为场景角色 不能切换！");
                return;
            }
            PanelManager.S.Load(PanelID.PANEL_LEVEL_CHAR, 4);
            if (UserData.Instance.exData1.getChrGift != 1 && UserData.Instance.exData1.isChrSelectFirst_endless)
            {
                PanelManager.S.Load(PanelID.PANEL_CHARGIFT, 8, true);
                UserData.Instance.exData1.isChrSelectFirst_endless = false;
                UserData.Instance.RefreshBase();
            }
        }
        else
        {
            int pos = GameObject.FindObjectOfType<MainMenu>().GetSelPos();
            if (UserData.Instance.baseData.GetSlotUnlock(pos))
            {
                var obj = PanelManager.S.Load(PanelID.PANEL_LEVEL_CHAR, 4);
                ChrSelUI ui = obj.GetComponent<ChrSelUI>();
                if (ui != null)
                {
                    ui.Refresh();
                }
                if (UserData.Instance.exData1.getChrGift != 1 && UserData.Instance.exData1.isChrSelectFirst_endless)
                {
                    PanelManager.S.Load(PanelID.PANEL_CHARGIFT, 8, true);
                    UserData.Instance.exData1.isChrSelectFirst_endless = false;
                    UserData.Instance.RefreshBase();
                }
            }
            else
            {
                GameAlert.Show("请先解锁此卡槽！");
            }
        }
    }
    /// <summary>
    /// A locked slot or CHR_DEFAULT shows the placeholder card for index instead of a body.
    /// playerChr is stored either way, so getChr returns chr even for a locked card.
    /// </summary>
    public void Refresh(PlayerCharacter chr, bool isUnlock)
    {
        playerChr = chr;
        if (!isUnlock || chr == PlayerCharacter.CHR_DEFAULT)
        {
            body.SetCard(index);
        }
        else
        {
            body.Refresh(chr);
        }
        if (lockUI != null)
        {
            lockUI.gameObject.SetActive(!isUnlock);
        }
    }
    public void SetCollider(bool enab)
    {
        this.GetComponent<BoxCollider>().enabled = enab;
    }
    /// <summary>
    /// Only the card whose character equals chr stays tappable; every other card's collider is
    /// turned off.
    /// </summary>
    public void SetCollider(PlayerCharacter chr)
    {
        this.GetComponent<BoxCollider>().enabled = (this.playerChr == chr);
    }
    public PlayerCharacter getChr()
    {
        return this.playerChr;
    }
    /// <summary>
    /// A null or empty pet hides the sprite and leaves its previous sprite name in place.
    /// </summary>
    public void RefreshPet(string pet)
    {
        petSpr.enabled = (!String.IsNullOrEmpty(pet));
        if (!String.IsNullOrEmpty(pet))
        {
            petSpr.spriteName = pet;
        }
    }
    #endregion
}
