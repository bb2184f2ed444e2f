/*
 * Unlocks a slot by paying diamonds. A click asks GlobalFunctions.PayDiamond for a price chosen by
 * index, and the payment callback records the unlock, hides this lock and plays the main menu's
 * lock effect.
 */
using UnityEngine;

public class LockUI : MonoBehaviour 
{
	[SerializeField]
	private UISprite lockBtn;
    [SerializeField]
    private int index;
	// Use this for initialization
	void Start () 
	{
        if (lockBtn != null)
            UIEventListener.Get(lockBtn.gameObject).onClick += OnLockClick;
	}
	
    void OnLockClick(GameObject g)
    {
        // Payment is only offered when this lock sits under a LevelSelChrItem; otherwise the click
        // does nothing.
        LevelSelChrItem item = NGUITools.FindInParents<LevelSelChrItem>(gameObject);
        if(item != null)
        {
            // Index 1 costs 20 diamonds; any other index, 2 included, costs 120.
            if (index == 1)
            {
                GlobalFunctions.PayDiamond(20, OnPayCall,null);
            }
            else
            {
                GlobalFunctions.PayDiamond(120, OnPayCall,null);
            }            
        }
    }

    void OnPayCall(int para,object par)
    {
        // A callback value of 0 is taken as success; any other value leaves the slot locked.
        if (para == 0)
        {
            int cost = 0;
            if (index == 1)
            {
                cost = 20;
            }
            else if (index == 2)
            {
                cost = 120;
            }            
            UserData.Instance.baseData.UpdateSlotUnlock(index, 1);            
            gameObject.SetActive(false);
            NGUITools.FindInParents<MainMenu>(gameObject).ShowLockEff();
        }
    }
}
