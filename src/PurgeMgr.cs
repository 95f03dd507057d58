using System.Collections.Generic;

/// <summary>
/// Managers that must be torn down before the game restarts: Purge runs every PrePurge, then
/// every Purge, in the order they registered, and forgets them.
/// </summary>
public static class PurgeMgr
{
	static List<IPurge> list = new List<IPurge>();

	public static void Regist(IPurge purge)
	{
		if (purge != null && !list.Contains(purge))
		{
			list.Add(purge);
		}
	}

	public static void Purge()
	{
		IPurge[] all = list.ToArray();
		list.Clear();
		foreach (IPurge item in all)
		{
			item.PrePurge();
		}
		foreach (IPurge item in all)
		{
			item.Purge();
		}
	}
}
