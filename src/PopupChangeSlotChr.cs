/*
 * Lets the player pick characters for deck slots in a popup and writes the picks into
 * GameApp.player_deck. In deck-edit mode each pick is buffered in deck_edit_list and the popup
 * moves to the next slot until slot 2, when ApplyToDeck rewrites the deck. In leader mode a single
 * pick either swaps with the slot already holding that character or overwrites the chosen slot.
 * HidePopup clears the buffer, so each pass starts empty. Start must run before ShowPopup, because
 * ShowPopup uses dlg and title.
 */
using UnityEngine;
using System.Collections.Generic;

public class PopupChangeSlotChr : MonoBehaviour{

	private int slot_no = 0;
	private PopupDlg dlg;
	private UILabel title;
	/// <summary>
	/// Swap's source and target slots. Both stay -1 until ChangeChr finds a picked character
	/// already in the deck.
	/// </summary>
	private int from_slot = -1;
	private int to_slot = -1;
	private bool edit_deck_mode = true;

	public List<PlayerCharacter> deck_edit_list = new List<PlayerCharacter>(3);

	// Use this for initialization
	void Start () {
		dlg = this.GetComponent<PopupDlg>();
		title = this.transform.FindChild("Label_Title").GetComponent<UILabel>();
	}

	public void ShowPopup(int slot_no)
	{
		// Slots other than 0, 1 or 2 leave the title unchanged.
		switch(slot_no)
		{
		case 0 : title.text = TextResManager.instance.Get("SELECT_LEADER"); break;
		case 1 : title.text = TextResManager.instance.Get("SELECT_CHR2"); break;
		case 2 : title.text = TextResManager.instance.Get("SELECT_CHR3"); break;
		}

		this.slot_no = slot_no;
		dlg.Show();
	}

	public void ShowPopup_0()
	{
		this.edit_deck_mode = true;
		ShowPopup(0);
	}

	public void ShowPopup_1()
	{
		this.edit_deck_mode = true;
		ShowPopup(1);
	}

	public void ShowPopup_2()
	{
		this.edit_deck_mode = true;
		ShowPopup(2);
	}

	public void ShowPopup_Leader()
	{
		this.edit_deck_mode = false;
		ShowPopup(0);
	}

	public void HidePopup()
	{
		deck_edit_list.Clear();
		dlg.Hide();
	}

	public void ChangeChr(PlayerCharacter chr)
	{
		if(edit_deck_mode)
		{
			deck_edit_list.Add(chr);

			// The pick for slot 2 ends the pass. The collected picks then replace the deck from the
			// pass's first slot on, so three picks from slot 0 give a three-slot deck.
			if(slot_no >= 2)
			{
				ApplyToDeck();
				HidePopup();
			}
			else
			{
				ShowPopup(slot_no+1);
			}
			return;
		}

		int found_slot_idx;

		if(CheckChrInDeck(chr, out found_slot_idx))
		{
			from_slot = found_slot_idx;
			to_slot = slot_no;
			Swap();
			HidePopup();
		}
		else
		{
			InstallToDeck(new PlayDeckData(chr));

			HidePopup();
		}
	}

	void Swap()
	{
		PlayDeckData tmp = GameApp.player_deck[from_slot];
		GameApp.player_deck[from_slot] = GameApp.player_deck[to_slot];
		GameApp.player_deck[to_slot] = tmp;
	}

	void ApplyToDeck()
	{
		// Slots before the pass's first pick keep their characters.
		int first_slot = slot_no + 1 - deck_edit_list.Count;
		// Example: a pass begun at slot 1 ends at slot 2 with two picks, so first_slot is 2+1-2 =
		// 1. Slot 0 is kept, the rest is removed, and the two picks are appended.
		if(first_slot < GameApp.player_deck.Count)
			GameApp.player_deck.RemoveRange(first_slot, GameApp.player_deck.Count - first_slot);

		foreach(PlayerCharacter deck_slot_chr in deck_edit_list)
		{
			GameApp.player_deck.Add(new PlayDeckData(deck_slot_chr));
		}
	}

	void InstallToDeck(PlayDeckData chr)
	{
		// A slot past the end of the deck is ignored rather than appended.
		if(slot_no >= GameApp.player_deck.Count)
			return;

		GameApp.player_deck[slot_no] = chr;
	}

	bool CheckChrInDeck(PlayerCharacter chr, out int found_slot_idx)
	{
		int idx=0;

		foreach(PlayDeckData deck_slot_chr in GameApp.player_deck)
		{
			if(deck_slot_chr.chr == chr)
			{
				found_slot_idx = idx;
				return true;
			}
			idx++;
		}

		found_slot_idx = -1;
		return false;
	}

	public void OnPopupOk()
	{
		Swap();
		HidePopup();
	}

	public void OnPopupCancel()
	{
	}
}
