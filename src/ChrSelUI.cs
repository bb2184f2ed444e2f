using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Character list: picking an owned character puts it on the ready panel (level mode) or in the
/// endless menu's selected slot; each card's info button opens the character's picture.
/// </summary>
public class ChrSelUI : MonoBehaviour
{
    [SerializeField]
    GameObject itemTemp;
    [SerializeField]
    GameObject itemsParent;
    [SerializeField]
    GameObject closeBtn;

    List<GameObject> items = new List<GameObject>();

    void Start()
    {
        UIEventListener.Get(closeBtn).onClick += (g) =>
        {
            PanelManager.S.Remove(PanelID.PANEL_LEVEL_CHAR);
        };
    }

    public void Refresh()
    {
        itemTemp.SetActive(false);
        for (int i = 0; i < items.Count; i++)
            Destroy(items[i]);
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
        if (GameApp.gameMode == GameMode.LevelModel)
        {
            FindObjectOfType<LevelReadyUI>().SelPlayer(chr);
        }
        else
        {
            MainMenu menu = FindObjectOfType<MainMenu>();
            GameApp.player_deck[menu.GetSelPos()] = new PlayDeckData(chr);
            menu.Refresh();
        }
        PanelManager.S.Remove(PanelID.PANEL_LEVEL_CHAR);
    }
}
