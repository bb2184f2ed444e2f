using UnityEngine;

/// <summary>
/// The run's main components, set in their Awake.
/// </summary>
public static class GlobalObjects
{
    public static GameMainFSM GameMain;
    public static Stage GameStage;
    public static GamePlayer GamePlayer;
}
