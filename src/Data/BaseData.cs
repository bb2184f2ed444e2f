/*
 * Holds the player's saved counters and unlock lists. Every helper that changes a field here saves
 * the whole player record through UserData.Instance.RefreshBase right away, so callers need no
 * separate save. The lists act as sets of ids: a slot, level or map id is either present or
 * absent.
 */
using System.Collections.Generic;

/// <summary>
/// The player's main figures, saved under the key "base".
/// </summary>
[System.Serializable]
public class BaseData
{
    public int coinNum;
    public int sumDiamondNum;
    public int crayonNum;
    public int entrainceNum;
    public int freeDayEntrance;
    public int endlessUnlock;
    public int uiTutorialProgress;
    public int tutorialProgress;
    public int firstLogin;
    public int isRegister;
    public int loginDay;
    public int hasSigned;
    public string userId;
    public int lastWorldRank;
    public int versionNo;
    public int luckyrwd_level;
    public int luckyrwd_endless;
    public int getSuperGift;
    public int getItemGift;
    // Day of the last CheckRunTime, as GlobalFunctions.GetFormatTime gives it.
    public string lastDay = "";
    // Counts per ActivePara value.
    public int[] activePara = new int[8];
    public List<int> slotUnlock = new List<int>();
    public List<int> unlimitedLevels = new List<int>();
    public List<int> mapRwd = new List<int>();

    public void AddActivePara(ActivePara para)
    {
        // Valid only for para values 0 to 7, the array's eight counters.
        activePara[(int)para]++;
        UserData.Instance.RefreshBase();
    }

    public void ResetActivePara()
    {
        activePara = new int[8];
        UserData.Instance.RefreshBase();
    }

    // Slot 0 (the leader) is always open.
    public bool GetSlotUnlock(int pos)
    {
        return pos == 0 || slotUnlock.Contains(pos);
    }

    public void UpdateSlotUnlock(int index, int v)
    {
        // Removing first keeps the index in the list at most once; a v of 1 adds it back, and any
        // other v leaves the slot locked.
        slotUnlock.Remove(index);
        if (v == 1)
        {
            slotUnlock.Add(index);
        }
        UserData.Instance.RefreshBase();
    }

    public bool GetUnlimitedLevel(int id)
    {
        return unlimitedLevels.Contains(id);
    }

    public void AddUnlimitedLevel(int id)
    {
        // The check keeps each id only once, but the save still runs when the id was already
        // there.
        if (!unlimitedLevels.Contains(id))
        {
            unlimitedLevels.Add(id);
        }
        UserData.Instance.RefreshBase();
    }
}
