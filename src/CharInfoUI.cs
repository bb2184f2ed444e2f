/*
 * Shows a character's picture, loaded over HTTP, when GameServer reports a connection, and a text
 * label otherwise. Refresh looks the model up by the character's int value, switches the image
 * view, spinner and label, and builds the picture URL from the model's namepre.
 */
using UnityEngine;

public class CharInfoUI : MonoBehaviour
{
    [SerializeField]
    GameObject closeBtn;
    [SerializeField]
    private UILabel connectLabel;
    [SerializeField]
    private UISprite rotateSpr;
    [SerializeField]
    private HttpImageView view;
    PlayerCharacter playerChr = PlayerCharacter.CHR_DEFAULT;

    void Start()
    {
        UIEventListener.Get(closeBtn).onClick += (g) =>
        {
            PanelManager.S.Remove(PanelID.PANEL_CHRINFO);
        };
    }

    public void Refresh(PlayerCharacter chr)
    {
        playerChr = chr;
        CharacterModel model = CharacterManager.S.dic[(int)chr];
        bool connect = GameServer.checkConnection();
        view.gameObject.SetActive(connect);
        connectLabel.enabled = !connect;
        rotateSpr.enabled = connect;
        if (connect)
        {
            string url = "http://dl.game.example/_public/char/" + model.namepre + ".png";
            Debug.Log("url: "+url);
            view.url = url;
            view.httpRepond = (para) =>
            {
                // A response of 0 counts as a failed download, so the view is hidden and the text
                // label comes back.
                if (para == 0)
                {
                    view.gameObject.SetActive(false);
                    connectLabel.enabled = true;
                }
            };
        }
    }
}
