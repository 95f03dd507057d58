using System.Collections.Generic;

/// <summary>
/// Collect items picked up in runs (gliding and flying ones): how many of each the player has,
/// kept in the player data.
/// </summary>
public class CollectManager
{
	const string Key_Collect = "Key_CollectItem_";

	static CollectManager s_instance;
	public static CollectManager Instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = new CollectManager();
			}
			return s_instance;
		}
	}

	public int GetCount(int propIndex)
	{
		return PlayerData.GetInt(Key_Collect + propIndex, 0);
	}

	public void OnCollectItemFetched(PropInfo propInfo)
	{
		PlayerData.SetInt(Key_Collect + propInfo.PropIndex, GetCount(propInfo.PropIndex) + 1);
	}
}
