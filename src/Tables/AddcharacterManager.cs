/// <summary>
/// A ConfigTable of AddcharacterModel rows, the character-level bonuses.
/// </summary>
public class AddcharacterManager : ConfigTable<AddcharacterManager, AddcharacterModel>
{
}
