/*
 * Drives the pre-game ready panel. On every unpaused frame it shows the name sprite of the deck's
 * first character. The start button spends one crayon and loads the main scene, and the back
 * button slides this panel out while the main panel slides in.
 */
using UnityEngine;

public class ReadyMenu : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
        chrNameSprite = transform.FindChild("Sprite_Leader_Name").GetComponent<UISprite>();
        chr_level = transform.FindChild("Label_Chr_LvUp").GetComponent<UILabel> ();
		chr_score = transform.FindChild("Label_Chr_SCORE_DESC").GetComponent<UILabel> ();
		chr_coin = transform.FindChild("Label_Chr_COIN_DESC").GetComponent<UILabel> ();
        now_load = false;
        btnStart = transform.FindChild("BtnStart").GetComponent<UIImageButton>();
	}

	// Update is called once per frame
	void Update () 
	{
		if(GameApp.isPaused())
			return;
		
		UpdateLeaderChrInfo();
	}
	
	private void UpdateLeaderChrInfo()
	{
		// deck 1번째가 리더
        chrNameSprite.spriteName = GlobalFunctions.GetCharInfo(GameApp.player_deck[0].chr).label_name;
    }

	private UILabel chr_level;
	private UILabel chr_score;
	private UILabel chr_coin;

	private UIImageButton btnStart;
    private UISprite chrNameSprite;

	[SerializeField]
	public int slot_no;
    bool now_load;

	public void OnStartBtnClick()
	{
	    // now_load is set once a start succeeds and is not cleared here, so further taps do
	    // nothing.
	    if(now_load)
        {
            return;
        }
        // The button's collider is turned off to block taps, and it is turned back on only when
        // there is no crayon to spend.
        btnStart.collider.enabled = false;
        if (UserData.Instance.baseData.crayonNum < 1)
        {
            btnStart.collider.enabled = true;
            return;
        }
        now_load = true;
        Start_GamePlay();
	}

	private void Start_GamePlay()
	{
        if(UserData.Instance.baseData.crayonNum > 0)
        {
            UserData.Instance.baseData.crayonNum--;
        }else
        {
            GameAlert.Show("没有饼干，跑不动了");
            return;
        }
		MusicPlayer.enable_play = false;
		GameApp.LoadScene_Main();
		GameObject.Find("Sound_Start").GetComponent<AudioSource>().Play();

		GameObject.Find("Camera").SetActive(false);
	}

	public void OnBackBtnClick()
	{
		ChangeToMainPanel();
	}

	private void ChangeToMainPanel()
	{
		TweenPosition this_tp = GetComponent<TweenPosition>();
		TweenPosition main_tp = GameObject.Find("Panel_Main").GetComponent<TweenPosition>();
		
		this_tp.enabled = false;
		main_tp.enabled = false;
		
		// This panel moves from x 0 to 1136, off to the right, while the main panel comes in from
		// x -1155 to 0.
		this_tp.from = new Vector3(0.0f, 0.0f, 0.0f);
		this_tp.to = new Vector3(1136.0f, 0.0f, 0.0f);
		main_tp.from = new Vector3(-1155.0f, 0.0f, 0.0f);
		main_tp.to = new Vector3(0.0f, 0.0f, 0.0f);
		
		// The tweens are disabled, given new end points and reset before being enabled again, so
		// each click replays them from the start.
		this_tp.Reset();
		main_tp.Reset();
		
		this_tp.enabled = true;
		main_tp.enabled = true;
	}

	void tapLevelUp() 
	{
	}
}
