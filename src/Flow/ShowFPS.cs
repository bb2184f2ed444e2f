/*
 * Turns frame time into whole-second ticks. Each tick lowers the offer's time left and the crayon
 * countdown, and adds a crayon at zero.
 */
using UnityEngine;

/// <summary>
/// Countdowns, on the UserData object: a crayon every 300 s up to CRAYON_MAX, and the
/// limited offer's time left (seconds).
/// </summary>
public class ShowFPS : MonoBehaviour
{
    public const int CRAYON_MAX = 5;
    public static int leftTime = 300;
    public static int limitPayLeftTime;
    float acc;

    void Update()
    {
        acc += Time.deltaTime;
        // A 2.5 s frame runs two ticks and keeps 0.5 s for later.
        while (acc >= 1)
        {
            acc -= 1;
            Tick();
        }
        if (MainMenuCommon.S != null)
        {
            // For example, 125 s shows as "02:05".
            string time = string.Format("{0:00}:{1:00}", leftTime / 60, leftTime % 60);
            MainMenuCommon.S.timeLabel.text = UserData.Instance.baseData.crayonNum < CRAYON_MAX ? time : "";
        }
    }

    void Tick()
    {
        if (limitPayLeftTime > 0)
        {
            limitPayLeftTime--;
        }
        UserData ud = UserData.Instance;
        // At the cap the countdown stays at 300, so after a crayon is spent the next one takes a
        // full 300 s.
        if (ud.baseData.crayonNum >= CRAYON_MAX)
        {
            leftTime = 300;
            return;
        }
        if (--leftTime <= 0)
        {
            leftTime = 300;
            ud.baseData.crayonNum++;
            ud.RefreshBase();
        }
    }
}
