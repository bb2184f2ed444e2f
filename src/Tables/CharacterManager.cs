/// <summary>
/// Holds CharacterModel rows from Config/character.txt, keyed by each row's first-column integer.
/// </summary>
public class CharacterManager : ConfigTable<CharacterManager, CharacterModel>
{
}
