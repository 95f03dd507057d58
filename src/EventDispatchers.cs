/// <summary>
/// Gives static access to one lazily built instance that forwards registering, removing and
/// dispatching of int-keyed events to an Events.DispatcherT. Purge discards that instance, so the
/// next call builds a new one with a fresh dispatcher.
/// </summary>
public class EventDispatchers : IPurge
{
	protected EventDispatchers() {}
    public void Purge()
    {
        s_instance = null;
    }

	private static EventDispatchers s_instance;
	static EventDispatchers Instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = new EventDispatchers();
			}
			return s_instance;
		}
	}
	Events.DispatcherT<int> dispatchers = new Events.DispatcherT<int>();
	
	public static void Regist(int eventKey, Events.Listener listener)
	{
		Instance.dispatchers.registEvent(eventKey, listener);
	}

	public static void Remove(int eventKey, Events.Listener listener)
	{
		Instance.dispatchers.removeEvent(eventKey, listener);
	}
	
	public static void Dispatch(int eventKey, Events.IEvent e = null)
	{
		Instance.dispatchers.dispatchEvent(eventKey, e);
	}

    public void PrePurge()
    {
        
    }
}
