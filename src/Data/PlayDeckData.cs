/// <summary>
/// One deck slot, holding only the character placed in it.
/// </summary>
public class PlayDeckData
{
    public PlayerCharacter chr;

    public PlayDeckData(PlayerCharacter chr)
    {
        this.chr = chr;
    }
}
