/*
 * Keeps, per id, a chain of handlers taking zero, one or two arguments, and runs them on demand.
 * RegistEvent appends a handler to the id's chain. RemoveEvent takes it out again and drops the
 * key once nothing is left. Execute runs the chain in registration order and skips any table with
 * no entry for the id. The two-argument form keeps a second table of handlers that also receive
 * the id.
 */
using System;
using System.Collections.Generic;

public class EventDictionary<ID>
{
	/// <summary>
	/// Holds only ids with at least one handler, because RemoveEvent deletes a key once its chain
	/// becomes null.
	/// </summary>
	private Dictionary<ID, Action> mBuffer;

	private EventDictionary()
	{
		mBuffer = new Dictionary<ID, Action>();
	}

	public static EventDictionary<ID> Create()
	{
		return new EventDictionary<ID>();
	}

	public void RegistEvent(ID id, Action act)
	{
		if (mBuffer.ContainsKey(id))
		{
#pragma warning disable 67
			// Registering the same handler twice adds it twice, so Execute then calls it twice.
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
			// Delegate.Remove takes out the last matching entry and returns null once the chain is
			// empty; removing a handler that was never added leaves the chain as it was.
			mBuffer[id] = (Action)Delegate.Remove(mBuffer[id], act);
#pragma warning restore 67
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

public class EventDictionary<ID, T>
{
	private Dictionary<ID, Action<T>> mBuffer;

	private EventDictionary()
	{
		mBuffer = new Dictionary<ID, Action<T>>();
	}

	public static EventDictionary<ID, T> Create()
	{
		return new EventDictionary<ID, T>();
	}

	public void RegistEvent(ID id, Action<T> act)
	{
		if (mBuffer.ContainsKey(id))
		{
#pragma warning disable 67
			mBuffer[id] = (Action<T>)Delegate.Combine(mBuffer[id], act);
#pragma warning restore 67
		}else{
			mBuffer.Add(id, act);
		}
	}

	public void RemoveEvent(ID id, Action<T> act)
	{
		if (mBuffer.ContainsKey(id))
		{
#pragma warning disable 67
			mBuffer[id] = (Action<T>)Delegate.Remove(mBuffer[id], act);
#pragma warning restore 67
			if(mBuffer[id] == null)
			{
				mBuffer.Remove(id);
			}
		}
	}

	public void Execute(ID id, T arg)
	{
		if (mBuffer.ContainsKey(id))
		{
			mBuffer[id](arg);
		}
	}

	/// <summary>
	/// Keeps act as the only action for id, replacing any registered before.
	/// </summary>
	public void RegistEventSingle(ID id, Action<T> act)
	{
		mBuffer[id] = act;
	}

	public void ExecuteAndRemove(ID id, T arg)
	{
		Action<T> act;
		if (mBuffer.TryGetValue(id, out act))
		{
			// The id is removed before the call, so the handler may register a new one for the
			// same id without it being discarded.
			mBuffer.Remove(id);
			act(arg);
		}
	}
}

public class EventDictionary<ID, T1, T2>
{
	private Dictionary<ID, Action<T1, T2>> mBuffer;

	private EventDictionary()
	{
		mBuffer = new Dictionary<ID, Action<T1, T2>>();
	}

	public static EventDictionary<ID, T1, T2> Create()
	{
		return new EventDictionary<ID, T1, T2>();
	}

	public void RegistEvent(ID id, Action<T1, T2> act)
	{
		if (mBuffer.ContainsKey(id))
		{
#pragma warning disable 67
			mBuffer[id] = (Action<T1, T2>)Delegate.Combine(mBuffer[id], act);
#pragma warning restore 67
		}else{
			mBuffer.Add(id, act);
		}
	}

	public void RemoveEvent(ID id, Action<T1, T2> act)
	{
		if (mBuffer.ContainsKey(id))
		{
#pragma warning disable 67
			mBuffer[id] = (Action<T1, T2>)Delegate.Remove(mBuffer[id], act);
#pragma warning restore 67
			if(mBuffer[id] == null)
			{
				mBuffer.Remove(id);
			}
		}
	}

	public void Execute(ID id, T1 arg1, T2 arg2)
	{
		if (mBuffer.ContainsKey(id))
		{
			mBuffer[id](arg1, arg2);
		}
		ExecuteWithId(id, arg1, arg2);
	}

	/// <summary>
	/// Handlers that are also told the id; Execute calls them after the plain ones.
	/// </summary>
	private Dictionary<ID, Action<ID, T1, T2>> mIdBuffer = new Dictionary<ID, Action<ID, T1, T2>>();

	public void RegistEvent(ID id, Action<ID, T1, T2> act)
	{
		Action<ID, T1, T2> cur;
		mIdBuffer.TryGetValue(id, out cur);
		// TryGetValue leaves cur null for a new id, and null plus a delegate yields that delegate,
		// so no separate add branch is needed.
		mIdBuffer[id] = cur + act;
	}

	public void RemoveEvent(ID id, Action<ID, T1, T2> act)
	{
		Action<ID, T1, T2> cur;
		if (mIdBuffer.TryGetValue(id, out cur))
		{
			cur -= act;
			if (cur == null)
			{
				mIdBuffer.Remove(id);
			}
			else
			{
				mIdBuffer[id] = cur;
			}
		}
	}

	void ExecuteWithId(ID id, T1 arg1, T2 arg2)
	{
		Action<ID, T1, T2> act;
		if (mIdBuffer.TryGetValue(id, out act))
		{
			act(id, arg1, arg2);
		}
	}
}
