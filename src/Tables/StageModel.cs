/// <summary>
/// One stage row; the giveChr column may hold a PlayerCharacter name or number.
/// </summary>
public class StageModel
{
    public int starCnt;
    public PlayerCharacter giveChr;
    public int character;
    public string cage;
}
