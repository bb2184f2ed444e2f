using UnityEngine;

/// <summary>
/// The level's three missions, one star each: clear the level, clear it unhurt, and collect
/// CoinGoal coins in the run.
/// </summary>
public class GameQuestUI : MonoBehaviour
{
    [SerializeField]
    private UILabel[] questLabels;
    [SerializeField]
    private UISprite[] starSprs;
    [SerializeField]
    private GameObject closeBtn;

    void Start()
    {
        UIEventListener.Get(closeBtn).onClick += (g) =>
        {
            PanelManager.S.Remove(PanelID.GAME_QUEST);
        };
    }

    public static int CoinGoal(int levelId)
    {
        return levelId % 100 * 20;
    }

    public void Refresh(int levelId, bool inRun)
    {
        questLabels[0].text = "完成关卡";
        questLabels[1].text = "不受伤完成关卡";
        questLabels[2].text = "收集" + CoinGoal(levelId) + "个金币";
        LevelData data = null;
        UserData.Instance.levelItems.TryGetValue(levelId, out data);
        starSprs[0].spriteName = data != null && data.star1 == 1 ? "star" : "star2";
        starSprs[1].spriteName = data != null && data.star2 == 1 ? "star" : "star2";
        starSprs[2].spriteName = data != null && data.star3 == 1 ? "star" : "star2";
        // In the run the run closes the panel itself.
        closeBtn.SetActive(!inRun);
    }
}
