using UnityEngine;

/// <summary>
/// The opening shown once to a new player: its pages one after another, then the main menu,
/// where the UI tutorial takes over.
/// </summary>
public class OpeningAnimation : MonoBehaviour
{
    [SerializeField]
    private GameObject[] pages;

    const float PAGE_TIME = 3f;
    int index = -1;
    float left;

    void Start()
    {
        ShowPage(0);
    }

    void Update()
    {
        left -= Time.deltaTime;
        if (left <= 0)
        {
            ShowPage(index + 1);
        }
    }

    void ShowPage(int i)
    {
        index = i;
        left = PAGE_TIME;
        for (int k = 0; k < pages.Length; k++)
        {
            pages[k].SetActive(k == i);
        }
        if (i == pages.Length)
        {
            enabled = false;
            GameApp.LoadScene_MainMenu();
        }
    }
}
