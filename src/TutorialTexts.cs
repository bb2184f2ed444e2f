using UnityEngine;

/// <summary>
/// The tutorial run's texts: Instance is set only in that run. A TutorialPoint stops the run and
/// GoNextStep shows the next step's text; the press of the step's button (btnNone: a tap on the
/// text) hides it and the run goes on.
/// </summary>
public class TutorialTexts : MonoBehaviour
{
    public static TutorialTexts Instance;
    static readonly string[] steps =
    {
        "点击跳跃按钮跳过陷阱",
        "在空中再点一次跳跃按钮可以二段跳",
        "从上方踩敌人可以打倒它",
        "按下技能按钮使用角色技能",
        "跑到终点就通关了",
    };
    static readonly TutorialButtonType[] buttons =
    {
        TutorialButtonType.btnJump,
        TutorialButtonType.btnJump,
        TutorialButtonType.btnJump,
        TutorialButtonType.btnAction,
        TutorialButtonType.btnNone,
    };
    public UILabel text;
    int step;
    TutorialButtonType button;

    void Awake()
    {
        if (GlobalObjects.GameMain.tutor_run)
        {
            Instance = this;
        }
        text.enabled = false;
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public void GoNextStep()
    {
        text.text = steps[Mathf.Min(step, steps.Length - 1)];
        button = buttons[Mathf.Min(step, buttons.Length - 1)];
        text.enabled = true;
        step++;
    }

    // False while the shown step waits for another button; its own button goes on.
    public bool Press(TutorialButtonType btn)
    {
        if (!text.enabled)
        {
            return true;
        }
        if (btn != button)
        {
            return false;
        }
        text.enabled = false;
        GameApp.Resume();
        GamePlay.StartScroll();
        return true;
    }

    void OnClick()
    {
        Press(TutorialButtonType.btnNone);
    }
}
