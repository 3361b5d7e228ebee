/// <summary>
/// An item record with id, count, level and a name.
/// </summary>
public class Item
{
    public int itemId;
    public int Count;
    public int Level;
    public string name = "";
}
