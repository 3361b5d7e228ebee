using System.Collections.Generic;

/// <summary>
/// The player's items, loaded from the "items" config.
/// </summary>
public class ItemManager
{
    private static ItemManager _instance;

    public static ItemManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ItemManager();
                FileUtil.loadConfig<List<Item>>("items", ref _instance.items, null, false);
            }
            return _instance;
        }
    }

    private List<Item> items = new List<Item>();

    /// <summary>
    /// The player's item, or null when the player has none.
    /// </summary>
    public Item GetItem(int itemId)
    {
        return items.Find(i => i.itemId == itemId);
    }

    public Item GetItem(ItemID itemId)
    {
        return GetItem((int)itemId);
    }

    /// <summary>
    /// Every item as "itemId_count,".
    /// </summary>
    public string GetItemDataString()
    {
        string str = "";
        foreach (Item item in items)
        {
            str += item.itemId + "_" + item.Count + ",";
        }
        return str;
    }
}
