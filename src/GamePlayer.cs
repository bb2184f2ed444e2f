/*
 * Accumulates the run's score, coins and fever gauge; GameMainFSM banks the coins and reads the
 * score when the run ends.
 */
using UnityEngine;

/// <summary>
/// The run's score, coins and fever gauge.
/// </summary>
public class GamePlayer : MonoBehaviour
{
    public const int FEVER_MAX = 10000;
    public int score, coin, fever_gauge;

    void Awake()
    {
        GlobalObjects.GamePlayer = this;
    }

    // Fever doubles the score.
    public void AddScore(int n)
    {
        score += GlobalObjects.GameMain.isFeverMode() ? n * 2 : n;
    }

    public void AddCoin(int n)
    {
        coin += n;
    }

    public void AddFeverGauge(int n)
    {
        fever_gauge += n;
        // Reaching 10000 empties the gauge and starts fever; any excess is dropped, so 9800 + 500
        // restarts at 0.
        if (fever_gauge >= FEVER_MAX)
        {
            fever_gauge = 0;
            GlobalObjects.GameMain.StartFever();
        }
    }

    public void GetBonus(int bonus)
    {
        AddScore(bonus);
        Effect.PlayEffect_Heart(GlobalObjects.GameMain.playFSM.gameObject);
    }
}
