using UnityEngine;

/// <summary>
/// A character's figure on a card; SetCard shows the card back of an empty or locked slot.
/// </summary>
public class Body : MonoBehaviour
{
    [SerializeField]
    private UISprite bodySpr;

    [HideInInspector]
    public PlayerCharacter chr = PlayerCharacter.CHR_DEFAULT;

    public void Refresh(PlayerCharacter c)
    {
        chr = c;
        bodySpr.spriteName = "body_" + CharacterManager.S.dic[(int)c].namepre;
        bodySpr.MakePixelPerfect();
    }

    public void SetCard(int index)
    {
        bodySpr.spriteName = "card_" + index;
        bodySpr.MakePixelPerfect();
    }
}
