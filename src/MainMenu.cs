/*
 * Drives the endless-mode menu. Refresh pads the deck to the number of cards, redraws the
 * character cards, slides the ready page in or out by menuState, rebuilds the item rows and shows
 * the lucky reward. Card presses record selPos for GetSelPos, Next switches to the item page and
 * Back returns to the cards. Starting a run spends the lucky reward only if crayons were available
 * before the click.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The endless menu (Panel_Main): the deck's three slots, then the ready page (ReadyMenu) with the
/// endless items, the lucky reward and the start button.
/// </summary>
public class MainMenu : MonoBehaviour
{
    public enum MenuState
    {
        CHR,
        ITEM
    }

    [HideInInspector]
    public MenuState menuState = MenuState.CHR;

    [SerializeField]
    private LevelSelChrItem[] chrItems;
    [SerializeField]
    private ReadyMenu readyMenu;
    [SerializeField]
    private GameObject nextBtn;
    [SerializeField]
    private GameObject backBtn;
    [SerializeField]
    private GameObject itemTempObj;
    [SerializeField]
    private GameObject itemsParentObj;
    [SerializeField]
    private LuckyBtnUI lucky;
    [SerializeField]
    private UISprite flyLucky;
    [SerializeField]
    private UISpriteAnimation lockAni;
    [SerializeField]
    private UILabel mailCntLabel;

    int selPos;
    List<GameObject> itemList = new List<GameObject>();

    void Awake()
    {
        // The slide tweens run only when ReadyMenu starts them.
        GetComponent<TweenPosition>().enabled = false;
        readyMenu.GetComponent<TweenPosition>().enabled = false;
        lockAni.transform.parent.gameObject.SetActive(false);
        itemTempObj.SetActive(false);
        flyLucky.enabled = false;
    }

    void Start()
    {
        for (int i = 0; i < chrItems.Length; i++)
        {
            // Copied each iteration, so each handler keeps its own index rather than the loop's
            // final value.
            int pos = i;
            // Pressing a card picks its slot before the card's own click asks for it.
            UIEventListener.Get(chrItems[i].gameObject).onPress += (g, down) =>
            {
                if (down)
                {
                    selPos = pos;
                }
            };
        }
        UIEventListener.Get(nextBtn).onClick += (g) =>
        {
            menuState = MenuState.ITEM;
            Refresh();
        };
        UIEventListener.Get(readyMenu.transform.Find("BtnStart").gameObject).onClick += (g) =>
        {
            // A run that starts takes the lucky reward with it.
            bool start = UserData.Instance.baseData.crayonNum > 0;
            // crayonNum is sampled before OnStartBtnClick runs, so the check sees the count from
            // before the click.
            readyMenu.OnStartBtnClick();
            if (start)
            {
                GlobalFunctions.HanderLucky();
            }
        };
        UIEventListener.Get(backBtn).onClick += (g) =>
        {
            menuState = MenuState.CHR;
            readyMenu.OnBackBtnClick();
        };
        RefreshMailCnt();
    }

    public void Refresh()
    {
        List<PlayDeckData> deck = GameApp.player_deck;
        // Empty slots hold CHR_DEFAULT, which the cards show as the card back.
        while (deck.Count < chrItems.Length)
        {
            // This pads the shared GameApp.player_deck in place, so later readers such as the
            // run's deck[0] see filled slots.
            deck.Add(new PlayDeckData(PlayerCharacter.CHR_DEFAULT));
        }
        for (int i = 0; i < chrItems.Length; i++)
        {
            chrItems[i].Refresh(deck[i].chr, UserData.Instance.baseData.GetSlotUnlock(i));
        }

        // ITEM puts the ready page at the origin; CHR parks it 1136 units to the right, one design
        // width out of view.
        readyMenu.transform.localPosition = menuState == MenuState.ITEM ? Vector3.zero : new Vector3(1136, 0, 0);
        RefreshItems();
        HanderLuckyEff();
        GetComponentInChildren<PopupChrStatusView>().UpdateDesc();
    }

    void RefreshItems()
    {
        // Old rows are destroyed before rebuilding, so repeated Refresh calls don't stack
        // duplicates.
        for (int i = 0; i < itemList.Count; i++)
        {
            Destroy(itemList[i]);
        }
        itemList.Clear();
        foreach (KeyValuePair<int, ItemModel> kv in ItemManager.S.dic)
        {
            // Place 1 is the endless menu's, 2 both ready panels'.
            if (kv.Value.place != 1 && kv.Value.place != 2)
            {
                continue;
            }
            GameObject go = NGUITools.AddChild(itemsParentObj, itemTempObj);
            go.SetActive(true);
            go.name = "item_" + kv.Key;
            // Rows step down 85 units from y = 115, so the third row sits at 115 - 170 = -55.
            go.transform.localPosition = new Vector3(0, 115 - 85 * itemList.Count, -6);
            go.GetComponent<ItemSlot>().Refresh(kv.Key);
            itemList.Add(go);
        }
    }

    public int GetSelPos()
    {
        return selPos;
    }

    public void HanderLuckyEff()
    {
        int id = UserData.Instance.baseData.luckyrwd_endless;
        // A luckyrwd_endless of zero or less means no reward, and the button is hidden.
        lucky.gameObject.SetActive(id > 0);
        if (id > 0)
        {
            lucky.Refresh(LuckyrewardManager.S.dic[id]);
        }
    }

    public void PlayFlyLuck()
    {
        flyLucky.enabled = true;
        flyLucky.transform.localPosition = new Vector3(-380, 320, -1);
        // The flying icon eases from (-380, 320) to the lucky button over 0.4 seconds, then hides.
        TweenPosition tp = TweenPosition.Begin(flyLucky.gameObject, 0.4f, lucky.transform.localPosition);
        tp.method = UITweener.Method.EaseOut;
        tp.onFinished = (t) =>
        {
            flyLucky.enabled = false;
        };
    }

    /// <summary>
    /// A character the player already owns is no lucky reward: draw again.
    /// </summary>
    public void CheckRepeatChr()
    {
        UserData ud = UserData.Instance;
        LuckyrewardModel m = LuckyrewardManager.S.dic[ud.baseData.luckyrwd_endless];
        // Kind 3 rewards name a character through quality. It draws again while that character is
        // unlocked, and stops only when a draw yields another kind or a locked character.
        while (m.kind == 3 && ud.FindCharacter((PlayerCharacter)m.quality).unlockCheck)
        {
            m = LuckyrewardManager.S.dic[GlobalFunctions.GetRandLuckyRwd()];
        }
        ud.baseData.luckyrwd_endless = m.id;
        ud.RefreshBase();
        HanderLuckyEff();
    }

    public void ShowLockEff()
    {
        lockAni.transform.parent.gameObject.SetActive(true);
        lockAni.PlaySingle();
        lockAni.playComeEnd = () =>
        {
            lockAni.transform.parent.gameObject.SetActive(false);
        };
        Refresh();
    }

    public void RefreshMailCnt()
    {
        int cnt = MainMenuCommon.S.friendMessagerArray.Count + MainMenuCommon.S.sysMessageArray.Count;
        // The badge counts friend and system messages together and hides at zero.
        mailCntLabel.enabled = cnt > 0;
        mailCntLabel.text = cnt.ToString();
    }
}
