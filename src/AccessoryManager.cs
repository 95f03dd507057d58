/*
 * Keeps, per role index, the accessory indices that role holds, and persists the whole map as one
 * PlayerData string under "AccStatus" in the form "role:acc,acc;role:acc". LoadAccStatus must run
 * before addAcc or saveAccStatus, since dicAcc is only created there. addAcc checks the index
 * against ConfigAcc, adds it without duplicates, rewrites the saved string and raises ChangeAcc
 * with the added index through the lazily created event dictionary.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AccessoryManager
{
	public enum EventCode
	{
		ChangeAcc,
	}

	private const string Key_AccStatus = "AccStatus";

	public Dictionary<int, List<int>> dicAcc;

	private ConfigAcc configAcc;

	private static AccessoryManager _instance;

	private EventDictionary<AccessoryManager.EventCode, List<int>> mEventDict;

	public static AccessoryManager Instance
	{
		get
		{
			if (AccessoryManager._instance == null)
			{
				AccessoryManager._instance = new AccessoryManager();
			}
			return AccessoryManager._instance;
		}
	}
	
	/// <summary>
	/// Reads the config at first Instance access, so Global's setup must already be loaded.
	/// </summary>
	private AccessoryManager()
	{
		this.configAcc = Global.Instance.setupMgr.configList.configAcc;
	}
	
	public void LoadAccStatus()
	{
		this.dicAcc = new Dictionary<int, List<int>>();
		string value = PlayerData.GetString("AccStatus", string.Empty);
		// Replaces any in-memory state; an empty saved string leaves an empty map.
		this.ParsePetByString(value, ref this.dicAcc, true);
	}
	
	public void addAcc(int iRoleIndex, int iAccIndex)
	{
		// Indices unknown to the config are ignored silently, with no save or event.
		if (this.configAcc.GetAccInfo(iAccIndex) == null)
		{
			return;
		}
		if (this.dicAcc.ContainsKey(iRoleIndex))
		{
			if (!this.dicAcc[iRoleIndex].Contains(iAccIndex))
			{
				this.dicAcc[iRoleIndex].Add(iAccIndex);
			}
		}
		else
		{
			this.dicAcc.Add(iRoleIndex, new List<int>
			{
				iAccIndex
			});
		}
		this.saveAccStatus();
		this.eventDict.Execute(AccessoryManager.EventCode.ChangeAcc, new List<int>
		{
			iAccIndex
		});
	}
	
	/// <summary>
	/// Example: {1:[3,5], 2:[7]} builds "1:3,5," then trims the comma and appends ";", giving
	/// "1:3,5;2:7" after the final ";" is trimmed. A role with an empty list writes "1:", which
	/// parsing later drops.
	/// </summary>
	public void saveAccStatus()
	{
		string text = string.Empty;
		foreach (KeyValuePair<int, List<int>> current in this.dicAcc)
		{
			text += string.Format("{0}:", current.Key);
			foreach (int accessoryId in current.Value)
			{
				text += string.Format("{0},", accessoryId);
			}
			if (text.EndsWith(","))
			{
                text = text.Remove(text.Length - 1);
			}
			text += ";";
		}
		if (text.EndsWith(";"))
		{
            text = text.Remove(text.Length - 1);
		}
		Debugger.Log(text);
		PlayerData.SetString("AccStatus", text);
	}
	
	/// <summary>
	/// Uses int.Parse, so a non-numeric role or accessory piece throws FormatException and stops
	/// loading partway.
	/// </summary>
	private void ParsePetByString(string data, ref Dictionary<int, List<int>> dic, bool checkExist = true)
	{
		if (data == null)
		{
			return;
		}
		string[] entries = data.Split(new char[]
		{
			';'
		}, StringSplitOptions.RemoveEmptyEntries);
		for (int i = 0; i < entries.Length; i++)
		{
			string entry = entries[i];
			Debug.Log(entry);
			string[] parts = entry.Split(new char[]
			{
				':'
			}, StringSplitOptions.RemoveEmptyEntries);
			// Entries without a role part or without any ids split to fewer than two parts and are
			// skipped.
			if (parts.Length >= 2)
			{
				int key = int.Parse(parts[0]);
				List<int> list = new List<int>();
				string[] accessoryIds = parts[1].Split(new char[]
				{
					','
				}, StringSplitOptions.RemoveEmptyEntries);
				for (int j = 0; j < accessoryIds.Length; j++)
				{
					string accessoryId = accessoryIds[j];
					if (!list.Contains(int.Parse(accessoryId)))
					{
						list.Add(int.Parse(accessoryId));
					}
				}
				// Roles with no ids are dropped, and a repeated role key keeps only its first
				// entry.
				if (list.Count > 0 && !dic.ContainsKey(key))
				{
					dic.Add(key, list);
				}
			}
		}
	}

	#region EventDict

	public EventDictionary<AccessoryManager.EventCode, List<int>> eventDict
	{
		get
		{
			if (this.mEventDict == null)
			{
				this.mEventDict = EventDictionary<EventCode, List<int>>.Create();
			}
			return this.mEventDict;
		}
	}

	/// <summary>
	/// These helpers return silently until the eventDict getter has created the dictionary.
	/// </summary>
	private void ExecuteEvent(AccessoryManager.EventCode code, List<int> accList)
	{
		if (this.mEventDict == null)
		{
			return;
		}
		this.mEventDict.Execute(code, accList);
	}

	private void RegistEvent(AccessoryManager.EventCode code, Action<List<int>> act)
	{
		if (this.mEventDict == null)
		{
			return;
		}
		this.mEventDict.RegistEvent(code, act);
	}

	private void RemoveEvent(AccessoryManager.EventCode code, Action<List<int>> act)
	{
		if (this.mEventDict == null)
		{
			return;
		}
		this.mEventDict.RemoveEvent(code, act);
	}
	#endregion
}
