// Stand-in for NGUI 2.x TweenPosition: tweens the local position from -> to.
using UnityEngine;

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    // As the editor does when the tween is added: both ends start at the current value.
    void Awake()
    {
        from = to = transform.localPosition;
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localPosition = from * (1f - factor) + to * factor;
    }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition comp = UITweener.Begin<TweenPosition>(go, duration);
        comp.from = comp.transform.localPosition;
        comp.to = pos;
        comp.EndIfInstant();
        return comp;
    }
}
