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
        while (acc >= 1)
        {
            acc -= 1;
            Tick();
        }
    }

    void Tick()
    {
        if (limitPayLeftTime > 0)
            limitPayLeftTime--;
        UserData ud = UserData.Instance;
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
