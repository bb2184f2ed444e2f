/*
 * Play-log lines are built by the helper methods and passed to Write, which prefixes the log type,
 * the player's userId and the local time, joined with '|'.
 */
using UnityEngine;

/// <summary>
/// Play log: formats the lines and writes them to the log.
/// </summary>
public static class PLog
{
    public static void Write(LogType type, string line)
    {
        string time = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        Debug.Log("PLog|" + type + "|" + UserData.Instance.baseData.userId + "|" + time + "|" + line);
    }

    /// <summary>
    /// BuyItem(120, 30, 7, true) gives "buy item 7 cost 30 coin before 120"; with coin false the
    /// currency reads diamond.
    /// </summary>
    public static string BuyItem(int before, int cost, int itemId, bool coin)
    {
        return "buy item " + itemId + " cost " + cost + (coin ? " coin" : " diamond") + " before " + before;
    }

    public static string StarUnlock(int before, int cost, int levelId)
    {
        return "unlock level " + levelId + " cost " + cost + " diamond before " + before;
    }

    public static string OnLoginGame()
    {
        BaseData b = UserData.Instance.baseData;
        return "login day " + b.loginDay + " coin " + b.coinNum + " diamond " + b.sumDiamondNum
            + " crayon " + b.crayonNum;
    }

    public static string GetTutorInfo(int kind, int step)
    {
        return "tutor " + kind + " step " + step;
    }
}
