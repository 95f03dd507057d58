/// <summary>
/// An event carrying one int.
/// </summary>
public class Event_int : Events.AbstractEvent
{
    private readonly int mVal;

    public Event_int(int val)
    {
        mVal = val;
    }

    public override int getInt()
    {
        return mVal;
    }

    public override object getObject()
    {
        return mVal;
    }
}
