// Stand-in for NGUI 2.x TweenScale: tweens the local scale from -> to.
using UnityEngine;

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    // As the editor does when the tween is added: both ends start at the current value.
    void Awake()
    {
        from = to = transform.localScale;
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localScale = from * (1f - factor) + to * factor;
    }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale comp = UITweener.Begin<TweenScale>(go, duration);
        comp.from = comp.transform.localScale;
        comp.to = scale;
        comp.EndIfInstant();
        return comp;
    }
}
