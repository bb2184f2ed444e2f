/*
 * Tutorial overlay that steps through UitutorManager records indexed by the static tStep. In CHAT
 * state a tap on the background uses the step's skip value to quit, advance or switch to POINT. In
 * POINT state a tap inside the step's rectangle is forwarded to the target UI object, and then the
 * tutorial advances. GoNext waits model.wait seconds before it shows the next chat. QuitGuid sets
 * the tutorial progress to 1, which ends it.
 */
using UnityEngine;
using System.Collections;

public class TutorialUI : MonoBehaviour
{

    public enum TutorState
    {
        POINT,
        CHAT
    }

    [SerializeField]
    UISprite backBg;

    [SerializeField]
    GameObject pointObj;

    [SerializeField]
    GameObject pointRoot;

    [SerializeField]
    TutorChatUI chatRoot;

    TutorState _state = TutorState.CHAT;

    public TutorState state
    {
        get
        {
            return _state;
        }
        set
        {
            _state = value;
            // Exactly one of the chat and pointer groups is visible. Entering POINT repositions
            // the pointer for the current tStep.
            chatRoot.gameObject.SetActive(value == TutorState.CHAT);
            pointRoot.SetActive(value == TutorState.POINT);
            pointObj.SetActive(value == TutorState.POINT);
            if( value == TutorState.POINT )
            {
                RefreshPoint();
            }
        }
    }

    /// <summary>
    /// Static, so it keeps the step across overlay instances; an interrupted tutorial resumes here
    /// when UITutor shows it again.
    /// </summary>
    public static int tStep = 1;
    public static TutorialUI S;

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
        // Taps are mapped into a 1136 × 640 layout, scaled by screen width.
        float relative = (float)Screen.width / 1136;

        UIEventListener.Get(backBg.gameObject).onClick += delegate (GameObject go) {

            if (state == TutorState.CHAT)
            {
                chatRoot.DestroyEff();

                UitutorModel model = UitutorManager.S.dic[tStep];
                // skip 2 ends the tutorial, and skip 1 advances without a pointer step; interrupt
                // 1 then closes the overlay and keeps tStep for later. skip 0 shows the pointer
                // for this step.
                if (model.skip == 2)
                {
                    QuitGuid();
                    return;
                }
                else if (model.skip == 1)
                {
                    ++tStep;
                    if( model.interrupt == 1 )
                    {
                        Object.Destroy(gameObject);
                        return;
                    }

                    StartCoroutine(GoNext());
                    return;

                }
                else if(model.skip == 0)
                {
                    state = TutorState.POINT;
                }
            }
            else
            {
                // The pointer is hidden while GoNext waits for the next step: a tap then does nothing.
                if (!pointObj.activeSelf)
                    return;
                // Mouse coordinates become layout coordinates centred on the screen. With a
                // 2272-pixel-wide screen, relative is 2, so a tap at (1136, 640) maps to (0, 0).
                // The y value also uses the width ratio.
                float posX = Input.mousePosition.x / relative - 568f;
                float posY = Input.mousePosition.y / relative - 320f;
                UitutorModel model = UitutorManager.S.dic[tStep];

                // x1 and x2 are the left and right edges; y1 is the top and y2 the bottom.
                if(posX > model.x1 && posX < model.x2 && posY > model.y2 && posY < model.y1)
                {
                    GameObject obj = UICamera.currentCamera.transform.FindChild(model.nofifyObj).gameObject;
                    if (obj == null)
                    {
                        Debug.LogError("obj is null");
                    }
                    // Delivers notifyFunc to the named child of the UI camera, as if the player
                    // had tapped it.
                    UICamera.Notify(obj, model.notifyFunc, null);
                    pointObj.SetActive(false);

                    ++tStep;
                    if (model.interrupt == 1)
                    {
                        Object.Destroy(gameObject);

                        // Past the last step, QuitGuid records the tutorial as done.
                        if( !UitutorManager.S.dic.ContainsKey(tStep) )
                        {
                            QuitGuid();
                        }
                        return;
                    }
                    StartCoroutine(GoNext());
                }
                else
                {
                    GlobalFunctions.Log("click range");
                }
            }
        };
    }

    //RefreshChat，刷新聊天栏
    //RefreshPoint,刷新引导点
    public static void Show(int tuStep)
    {
        // Depth 36 places the overlay at z = -360. S is expected to be set by the loaded panel's
        // Awake.
        PanelManager.S.Load(PanelID.PANEL_TUTOR, 36);
        S.RefreshChat(tuStep);
    }

   

    public IEnumerator GoNext()
    {
        // No record for the next step means the tutorial is over.
        if( !UitutorManager.S.dic.ContainsKey(tStep) )
        {
            QuitGuid();
            yield break;
        }

        UitutorModel model = UitutorManager.S.dic[tStep];
        PLog.Write(LogType.OTHER, PLog.GetTutorInfo(2, tStep));

        // The pointer stays hidden during this wait, so taps do nothing until the chat reappears.
        yield return new WaitForSeconds(model.wait);
        state = TutorState.CHAT;
        RefreshChat(tStep);
    }

    public void RefreshChat(int tuStep)
    {
        // Chat steps dim the background to 70%; RefreshPoint clears it.
        backBg.alpha = .7f;
        if( !UitutorManager.S.dic.ContainsKey(tuStep) )
        {
            QuitGuid();
            return;
        }
        UitutorModel model = UitutorManager.S.dic[tuStep];
        // A description of "none" skips the bubble and goes straight to the pointer.
        if( model.desc == "none")
        {
            state = TutorState.POINT;
        }
        else
        {
            chatRoot.Refresh(tStep);
        }
    }

    public void RefreshPoint()
    {
        backBg.alpha = .0f;
        UitutorModel model = UitutorManager.S.dic[tStep];
        // Direction 2 keeps the pointer unrotated; any other value turns it 180 degrees.
        pointObj.transform.localEulerAngles = model.direction == 2 ? Vector3.zero : new Vector3(0, 0, 180);

        pointRoot.transform.localPosition = new Vector3(model.x, model.y, 0);
    }

    void QuitGuid()
    {
        // Progress 1 is the value that UITutor and MainMenuCommon.InitTask test against with "<
        // 1".
        UserData.Instance.baseData.uiTutorialProgress = 1;
        UserData.Instance.RefreshBase();
        if (gameObject != null)
            Object.Destroy(gameObject);
    }
}
