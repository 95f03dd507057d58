using UnityEngine;

public static partial class Events
{
    /// <summary>
    /// An event carrying one value; the typed getters answer it when it is of their type.
    /// </summary>
    public class ValueEvent : AbstractEvent
    {
        private readonly object mVal;

        public ValueEvent(object val)
        {
            mVal = val;
        }

        public override int getInt()
        {
            return mVal is int ? (int)mVal : 0;
        }

        public override bool getBool()
        {
            return mVal is bool ? (bool)mVal : false;
        }

        public override object getObject()
        {
            return mVal;
        }

        public override Vector3 getVec3()
        {
            return mVal is Vector3 ? (Vector3)mVal : default(Vector3);
        }
    }
}
