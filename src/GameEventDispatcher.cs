/*
 * Routes each GameEvent to the handlers registered under its tag. The handlers of one tag form one
 * multicast delegate and run synchronously, in the order they were added, inside dispatchEvent.
 */
using System.Collections.Generic;

public delegate void GameEventHandler(object sender, GameEvent evt);

/// <summary>
/// Hands each event to the listeners of its tag.
/// </summary>
public static class GameEventDispatcher
{
    private static Dictionary<string, GameEventHandler> listeners = new Dictionary<string, GameEventHandler>();

    public static void addListener(string tag, GameEventHandler handler)
    {
        GameEventHandler current;
        listeners.TryGetValue(tag, out current);
        // A missing entry gives null, and null plus handler is just handler; adding the same
        // handler twice makes it run twice.
        listeners[tag] = current + handler;
    }

    public static void removeListener(string tag, GameEventHandler handler)
    {
        GameEventHandler current;
        if (listeners.TryGetValue(tag, out current))
        {
            // Delegate subtraction drops one occurrence; removing the last one leaves null, which
            // dispatchEvent skips.
            listeners[tag] = current - handler;
        }
    }

    public static void dispatchEvent(object sender, GameEvent evt)
    {
        GameEventHandler handler;
        if (listeners.TryGetValue(evt.tag, out handler) && handler != null)
        {
            handler(sender, evt);
        }
    }
}
