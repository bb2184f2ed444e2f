/// <summary>
/// Holds item rows from Config/item.txt, keyed by each row's first-column integer.
/// </summary>
public class ItemManager : ConfigTable<ItemManager, ItemModel>
{
}
