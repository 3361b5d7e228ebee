/// <summary>
/// Base of dispatched events; its tag selects which listeners receive it.
/// </summary>
public class GameEvent
{
    public string tag;

    public GameEvent(string tag)
    {
        this.tag = tag;
    }
}
