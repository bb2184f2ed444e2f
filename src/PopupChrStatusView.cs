/*
 * Fills a label with the leader's (deck slot 0) current level, score percent and coin percent,
 * next to the master-data values for the next level, and shows the level-up coin cost. Awake runs
 * it once, and it does nothing while the text resources or the deck are missing.
 */
using UnityEngine;
using System.Xml.Serialization;

public class PopupChrStatusView : MonoBehaviour 
{
	private UILabel txtDesc;

	public static int lv_coin = 0;

	[SerializeField]
	private UILabel txtLvCoin;

	// Use this for initialization
	void Awake () 
	{
		txtDesc = this.GetComponent<UILabel>();
		UpdateDesc();
	}

	public void UpdateDesc()
	{
		if(TextResManager.instance != null && 
			GameApp.player_deck != null && GameApp.player_deck.Count > 0)
		{
			PlayerCharacter chr = GameApp.player_deck[0].chr;
			CharacterData cd = UserData.Instance.FindCharacter(chr);
			string text = string.Empty;
			GlobalFunctions.Log("--- PopupChrStatusView::UpdateDesc() ---");
			if(cd != null)
			{
				CharacterStatusItem item_data;
				// Looks up the next level, capped at 20: level 7 reads level 8, and level 20 reads
				// level 20 itself.
				int lv = (cd.characterLevel < 20) ? cd.characterLevel+1 : 20 ;
				if(CharacterMasterData.Instance.Find(cd.characterID, lv, out item_data))
				{
					string text_yajirushi = TextResManager.instance.Get("TEXT_YAJIRUSI");
					text += string.Format("LV.{0} "+text_yajirushi+" {1}", cd.characterLevel, item_data.level);
					text += string.Format("\n"+TextResManager.instance.Get("TEXT_SCORE")+"{0:0.0}% " + text_yajirushi+ " {1:0.0}%", cd.scorePersent*100, item_data.scorePercent*100);
					text += string.Format("\n"+TextResManager.instance.Get("TEXT_COIN")+"{0:0.0}% " + text_yajirushi+ " {1:0.0}%", cd.coinPersent*100, item_data.coinPersent*100);

					lv_coin = item_data.levelupCoin;
					// At level 20 the cost label keeps its previous text.
					if(cd.characterLevel < 20)
					{
						txtLvCoin.text = lv_coin.ToString();
					}
				}
				else
				{
					GlobalFunctions.Log("--- Not Found ---");
				}
			}
			else
			{
				GlobalFunctions.Log("Character Data is null.");
			}
			
			if(txtDesc == null)
			{
				txtDesc = this.GetComponent<UILabel>();
			}
			
			// If the character or its level row is not found, text is empty and the label is
			// cleared.
			txtDesc.text = text;
		}
	}
}
