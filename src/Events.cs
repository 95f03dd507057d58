using UnityEngine;

/// <summary>
/// Event plumbing: an event is an IEvent handed to Listeners registered on a dispatcher under a key.
/// create(...) wraps one value as an event.
/// </summary>
public static partial class Events
{
    public interface IEvent
    {
        int getInt();
        bool getBool();
        object getObject();
        Vector3 getVec3();
    }

    public delegate void Listener(IEvent e);

    public static IEvent create(int val)
    {
        return new Event_int(val);
    }

    public static IEvent create(bool val)
    {
        return new ValueEvent(val);
    }

    public static IEvent create(Vector3 val)
    {
        return new ValueEvent(val);
    }

    public static IEvent create(object val)
    {
        return new ValueEvent(val);
    }
}
