/*
 * Tutorial dialogue bubble. It fills in text with a typewriter effect and places the portrait,
 * text and pointer according to the step's alignment.
 */
using UnityEngine;

public class TutorChatUI : MonoBehaviour {

    [SerializeField]
    UISprite leftSpr;
    [SerializeField]
    UISprite rightSpr;
    [SerializeField]
    GameObject pointObj;
    [SerializeField]
    UILabel label;

    UitutorModel model;

    public void Refresh(int step)
    {
        model = UitutorManager.S.dic[step];

        label.text = model.desc;
        // A new effect is added on every Refresh; DestroyEff removes the one found on the label.
        label.gameObject.AddComponent<TypewriterEffect>();

        // Align 0 shows the left portrait and 1 the right; any other value hides both but still
        // takes the right-side layout below.
        leftSpr.enabled = model.align == 0;
        rightSpr.enabled = model.align == 1;

        transform.localPosition = new Vector3(model.chatX, model.chatY, 0);

        if (model.align == 0)
        {
            leftSpr.spriteName = model.face;
            leftSpr.MakePixelPerfect();
            label.transform.localPosition = new Vector3(-200, 40, -1);
            pointObj.transform.localPosition = new Vector3(320, -64, -2);
        }
        else
        {
            rightSpr.spriteName = model.face;
            rightSpr.MakePixelPerfect();
            label.transform.localPosition = new Vector3(-320, 40, -1);
            pointObj.transform.localPosition = new Vector3(-300, -64, -2);
        }
    }

    //清除目前界面上的打字机特效
    public void DestroyEff()
    {
        TypewriterEffect eff = label.gameObject.GetComponent<TypewriterEffect>();
        if( eff != null )
        {
            GameObject.Destroy(eff);
        }
    }
}
