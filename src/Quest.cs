using UnityEngine;
using System.Collections;

/// <summary>
/// Shows the level's missions (the Game_Quest panel) in the run for a while.
/// </summary>
public class Quest : MonoBehaviour
{
    public void QuestMisson(float delay)
    {
        if (GameApp.gameMode != GameMode.LevelModel || GlobalObjects.GameMain.tutor_run)
        {
            return;
        }
        GameObject prefab = Resources.Load("Prefabs/" + PanelID.GAME_QUEST) as GameObject;
        GameObject go = NGUITools.AddChild(PlayUIManager.S.gameObject, prefab);
        go.GetComponent<GameQuestUI>().Refresh(GameApp.levelId, true);
        StartCoroutine(Close(go, delay));
    }

    IEnumerator Close(GameObject go, float delay)
    {
        yield return new WaitForSeconds(delay);
        Destroy(go);
    }
}
