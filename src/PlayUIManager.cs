using UnityEngine;

/// <summary>
/// The run's UI: the jump and action buttons (held down as long as pressed), the score, coin and
/// life labels and the skill timer.
/// </summary>
public class PlayUIManager : MonoBehaviour
{
    public static PlayUIManager S;
    public GameObject jumpBtn, actionBtn;
    public UILabel scoreLabel, coinLabel, lifeLabel, timerLabel;

    void Awake()
    {
        S = this;
    }

    void OnDestroy()
    {
        S = null;
    }

    void Start()
    {
        UIEventListener.Get(jumpBtn).onPress += OnJump;
        UIEventListener.Get(actionBtn).onPress += OnAction;
        ShowTimer(false);
    }

    // In the tutorial run a press goes through unless the shown step waits for another button.
    static bool Tutor(TutorialButtonType btn, bool down)
    {
        return !down || TutorialTexts.Instance == null || TutorialTexts.Instance.Press(btn);
    }

    void OnJump(GameObject go, bool down)
    {
        if (Tutor(TutorialButtonType.btnJump, down))
        {
            GlobalObjects.GameMain.playFSM.OnJumpButton(down);
        }
    }

    void OnAction(GameObject go, bool down)
    {
        if (!Tutor(TutorialButtonType.btnAction, down))
        {
            return;
        }
        PlayCharacterFSM fsm = GlobalObjects.GameMain.playFSM;
        ChrAction act = GlobalObjects.GameMain.chrAction;
        fsm.pushed_action = down;
        fsm.pushed_actionend = !down;
        if (down)
        {
            act.DoAction(0);
        }
        else if (act.enabled && act.play_action)
        {
            act.Cancel();
        }
    }

    void Update()
    {
        scoreLabel.text = GlobalObjects.GamePlayer.score.ToString();
        coinLabel.text = GlobalObjects.GamePlayer.coin.ToString();
        lifeLabel.text = GlobalObjects.GameMain.playFSM.life.ToString();
    }

    public void ShowTimer(bool show)
    {
        timerLabel.enabled = show;
    }

    public void UpdateTimer(int sec)
    {
        timerLabel.enabled = sec > 0;
        timerLabel.text = sec.ToString();
    }
}
