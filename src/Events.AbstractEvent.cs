using UnityEngine;

public static partial class Events
{
    /// <summary>
    /// Base of the game's events; a getter the event does not carry answers the type's default.
    /// </summary>
    public abstract class AbstractEvent : IEvent
    {
        public virtual int getInt()
        {
            return 0;
        }

        public virtual bool getBool()
        {
            return false;
        }

        public virtual object getObject()
        {
            return null;
        }

        public virtual Vector3 getVec3()
        {
            return default(Vector3);
        }
    }
}
