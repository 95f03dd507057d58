/*
 * Keeps each build's WeChat share keys by bundle id: resetData rebuilds the table from rows, and
 * ContainKey and TryGet look an id up.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The share keys of each build: rows "bundle id, WeChat app id, WeChat app secret".
/// </summary>
public class ConfigSocial : ScriptableObject, IConfig
{
	public class Item
	{
		public string bundleId;
		public string appID;
		public string appSecret;
	}

	Dictionary<string, Item> dict = new Dictionary<string, Item>();

	public void resetData(List<List<string>> data)
	{
		// A fresh table, so ids from an earlier load never linger.
		dict = new Dictionary<string, Item>();
		foreach (List<string> row in data)
		{
			// Short rows are logged and skipped; columns past the third are ignored.
			if (row.Count < 3)
			{
				Debugger.LogError("ConfigSocial: bad row " + string.Join(" ", row));
				continue;
			}
			Item item = new Item();
			item.bundleId = row[0];
			item.appID = row[1];
			item.appSecret = row[2];
			// A repeated bundle id keeps its last row.
			dict[item.bundleId] = item;
		}
	}

	public bool ContainKey(string bundleId)
	{
		return dict.ContainsKey(bundleId);
	}

	public bool TryGet(string bundleId, out Item item)
	{
		return dict.TryGetValue(bundleId, out item);
	}
}
