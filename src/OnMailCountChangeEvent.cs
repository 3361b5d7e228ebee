/// <summary>
/// Game event raised under EVT_TAG that carries the mail count passed to its constructor.
/// </summary>
public class OnMailCountChangeEvent : GameEvent
{
    public const string EVT_TAG = "OnMailCountChangeEvent";
    public int curCount = -1;

    public OnMailCountChangeEvent(int count)
        : base(OnMailCountChangeEvent.EVT_TAG)
    {
        this.curCount = count;
    }

}
