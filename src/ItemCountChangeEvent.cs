/// <summary>
/// Raised when the count of an item changes; a spend has isConsume set and a negative nums.
/// </summary>
public class ItemCountChangeEvent : GameEvent
{
    public const string EVT_TAG = "ItemCountChangeEvent";
    public ItemID itemId;
    public int nums;
    public bool isConsume;
    public bool needSendLog;

    public ItemCountChangeEvent(ItemID itemId, int nums, bool isConsume, bool needSendLog)
        : base(ItemCountChangeEvent.EVT_TAG)
    {
        this.itemId = itemId;
        this.nums = nums;
        this.isConsume = isConsume;
        this.needSendLog = needSendLog;
    }
}
