using System;
using System.Collections.Generic;

public class EventDictionary<ID>
{
	private Dictionary<ID, Action> mBuffer;

	private EventDictionary()
	{
		mBuffer = new Dictionary<ID, Action>();
	}

	public static EventDictionary<ID> Create()
	{
		return new EventDictionary<ID>();
	}

	/// <summary>
	/// The same action registered twice runs twice on each Execute.
	/// </summary>
	public void RegistEvent(ID id, Action act)
	{
		if (mBuffer.ContainsKey(id))
		{
#pragma warning disable 67
			mBuffer[id] = (Action)Delegate.Combine(mBuffer[id], act);
#pragma warning restore 67
		}else{
			mBuffer.Add(id, act);
		}
	}

	public void RemoveEvent(ID id, Action act)
	{
		if (mBuffer.ContainsKey(id))
		{
#pragma warning disable 67
			mBuffer[id] = (Action)Delegate.Remove(mBuffer[id], act);
#pragma warning restore 67
			// Delegate.Remove returns null once the last handler is gone; dropping the key keeps
			// Execute a no-op for that id.
			if(mBuffer[id] == null)
			{
				mBuffer.Remove(id);
			}
		}
	}

	public void Execute(ID id)
	{
		if (mBuffer.ContainsKey(id))
		{
			mBuffer[id]();
		}
	}
}
