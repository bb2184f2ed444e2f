using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Character list, filled whenever it opens: picking an owned character puts it on the ready panel
/// (level mode) or in the endless menu's selected slot, or hands it to the slot popup while that is
/// shown; each card's info button opens the character's picture.
/// </summary>
public class ChrSelUI : MonoBehaviour
{
    [SerializeField]
    private GameObject itemTemp;
    [SerializeField]
    private GameObject itemsParent;
    [SerializeField]
    private GameObject closeBtn;

    List<GameObject> items = new List<GameObject>();

    void Start()
    {
        UIEventListener.Get(closeBtn).onClick += (g) =>
        {
            PanelManager.S.Remove(PanelID.PANEL_LEVEL_CHAR);
        };
    }

    void OnEnable()
    {
        Refresh();
    }

    public void Refresh()
    {
        itemTemp.SetActive(false);
        for (int i = 0; i < items.Count; i++)
        {
            Destroy(items[i]);
        }
        items.Clear();
        List<CharacterData> list = UserData.Instance.allCharacterArray;
        for (int i = 0; i < list.Count; i++)
        {
            PlayerCharacter chr = list[i].characterID;
            GameObject go = NGUITools.AddChild(itemsParent, itemTemp);
            go.SetActive(true);
            go.name = "chr_" + (int)chr;
            // Six cards a row, 150 apart.
            go.transform.localPosition = new Vector3(-375 + 150 * (i % 6), 120 - 220 * (i / 6), 0);
            go.GetComponentInChildren<Body>().Refresh(chr);
            go.transform.Find("lockSpr").GetComponent<UISprite>().enabled = !list[i].unlockCheck;
            go.transform.Find("lvLabel").GetComponent<UILabel>().text = "Lv." + list[i].characterLevel;
            UIEventListener.Get(go).onClick += (g) => Pick(chr);
            UIEventListener.Get(go.transform.Find("infoBtn").gameObject).onClick += (g) =>
            {
                PanelManager.S.Load(PanelID.PANEL_CHRINFO, 10).GetComponent<CharInfoUI>().Refresh(chr);
            };
            items.Add(go);
        }
    }

    void Pick(PlayerCharacter chr)
    {
        if (!UserData.Instance.FindCharacter(chr).unlockCheck)
        {
            GameAlert.Show("角色尚未解锁");
            return;
        }
        MainMenu menu = FindObjectOfType<MainMenu>();
        if (GameApp.gameMode == GameMode.LevelModel || menu == null)
        {
            LevelReadyUI ready = FindObjectOfType<LevelReadyUI>();
            // With no ready panel or endless menu open (a character task's list) the pick waits
            // for the next ready panel.
            if (ready != null)
            {
                ready.SelPlayer(chr);
            }
            else
            {
                LevelReadyUI.selectChr = chr;
            }
        }
        else
        {
            PopupDlg popup = menu.GetComponentInChildren<PopupDlg>();
            // While the slot popup is shown it places the pick; an edit pass keeps the list open.
            if (popup.IsShown())
            {
                popup.GetComponent<PopupChangeSlotChr>().ChangeChr(chr);
            }
            else
            {
                GameApp.player_deck[menu.GetSelPos()] = new PlayDeckData(chr);
            }
            menu.Refresh();
            if (popup.IsShown())
            {
                return;
            }
        }
        PanelManager.S.Remove(PanelID.PANEL_LEVEL_CHAR);
    }
}
