using UnityEngine;

/// <summary>
/// Blinks the object's renderer every blink_delay seconds while start_blink.
/// </summary>
public class BlinkSprite : MonoBehaviour
{
    public float start_alpha = 1f;
    public float blink_delay = 0.1f;
    public bool start_blink;
    float next;

    void Update()
    {
        if (!start_blink || Time.time < next)
        {
            return;
        }
        next = Time.time + blink_delay;
        renderer.enabled = !renderer.enabled;
    }
}
