// Stand-in for NGUI 2.x TweenRotation: tweens the local rotation (Euler angles, the short way
// round each axis) from -> to.
using UnityEngine;

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    // As the editor does when the tween is added: both ends start at the current value.
    void Awake()
    {
        from = to = transform.localEulerAngles;
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        float x = Lerp(from.x, to.x, factor);
        float y = Lerp(from.y, to.y, factor);
        float z = Lerp(from.z, to.z, factor);
        transform.localEulerAngles = new Vector3(x, y, z);
    }

    static float Lerp(float a, float b, float t)
    {
        float d = ((b - a) % 360f + 540f) % 360f - 180f;
        return a + d * t;
    }

    public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
    {
        TweenRotation comp = UITweener.Begin<TweenRotation>(go, duration);
        comp.from = comp.transform.localEulerAngles;
        comp.to = rot.eulerAngles;
        comp.EndIfInstant();
        return comp;
    }
}
