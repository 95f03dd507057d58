public static partial class Events
{
    /// <summary>
    /// A dispatcher keyed by event name.
    /// </summary>
    public class Dispatcher : DispatcherT<string>, IDispatcher
    {
    }
}
