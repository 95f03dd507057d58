/// <summary>
/// The game-wide dispatcher of events keyed by name.
/// </summary>
public static class GlobalDispatcher
{
    /// <summary>
    /// A single dispatcher shared by the whole game. Every registration, removal and dispatch
    /// passes through it, so a listener hears each dispatch of its event name.
    /// </summary>
    private static readonly Events.Dispatcher sDispatcher = new Events.Dispatcher();

    public static void registEvent(string eve, Events.Listener cb)
    {
        sDispatcher.registEvent(eve, cb);
    }

    public static void removeEvent(string eve, Events.Listener cb)
    {
        sDispatcher.removeEvent(eve, cb);
    }

    public static void dispatchEvent(string eve, Events.IEvent e = null)
    {
        sDispatcher.dispatchEvent(eve, e);
    }
}
