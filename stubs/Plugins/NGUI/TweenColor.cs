// Stand-in for NGUI 2.x TweenColor: tweens the widget's colour from -> to.
using UnityEngine;

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    UIWidget mWidget;

    // As the editor does when the tween is added: both ends start at the current value.
    void Awake()
    {
        mWidget = GetComponent<UIWidget>();
        if (mWidget != null)
        {
            from = to = mWidget.color;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        if (mWidget != null)
        {
            mWidget.color = from * (1f - factor) + to * factor;
        }
    }
}
