using System;
using System.Collections.Generic;
using ProtoBuf;

/// <summary>
/// Handlers for packets the game server sends on its own, by OptCode. SocketDriver.Update hands
/// over each received packet that answers no waiting RPC, so handlers run on the frame loop.
/// </summary>
public class PacketDispatcher
{
	static PacketDispatcher s_Instance;
	public static PacketDispatcher Instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = new PacketDispatcher();
			}
			return s_Instance;
		}
	}

	readonly Dictionary<OptCode, List<Action<IExtensible>>> handlers = new Dictionary<OptCode, List<Action<IExtensible>>>();

	/// <summary>
	/// Registering the same handler twice keeps one entry.
	/// </summary>
	public void Register(OptCode optCode, Action<IExtensible> handler)
	{
		List<Action<IExtensible>> list;
		if (!handlers.TryGetValue(optCode, out list))
		{
			list = new List<Action<IExtensible>>();
			handlers[optCode] = list;
		}
		if (!list.Contains(handler))
		{
			list.Add(handler);
		}
	}

	/// <summary>
	/// Removes every handler whose target is owner.
	/// </summary>
	public void Deregister(object owner)
	{
		foreach (List<Action<IExtensible>> list in handlers.Values)
		{
			list.RemoveAll(handler => ReferenceEquals(handler.Target, owner));
		}
	}

	public void Dispatch(OptCode optCode, IExtensible protoData)
	{
		List<Action<IExtensible>> list;
		if (!handlers.TryGetValue(optCode, out list))
		{
			return;
		}
		foreach (Action<IExtensible> handler in list.ToArray())
		{
			handler(protoData);
		}
	}
}
