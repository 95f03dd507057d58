using NSUnlockRoleSystem;

/// <summary>
/// Role cards: a role unlocked by cards (UnlockType 碎片解锁) names its card prop in
/// collectPropIndex and needs unlockValue cards. Card counts are kept in PlayerData.
/// </summary>
public class RoleCollectSystem
{
	static RoleCollectSystem s_instance;
	const string Key_CardCount = "RoleCollect_";

	public static RoleCollectSystem Instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = new RoleCollectSystem();
			}
			return s_instance;
		}
	}

	/// <summary>
	/// The role whose cards the prop is; -1 when the prop is no role card.
	/// </summary>
	public int GetRoleIndex(int propIndex)
	{
		RoleInfo role = FindRole(propIndex);
		return role != null ? role.roleIndex : -1;
	}

	/// <summary>
	/// Cards still missing to unlock the prop's role: 0 once it is owned or enough are collected,
	/// -1 when the prop is no role card.
	/// </summary>
	public int GetLessCount(int propIndex)
	{
		RoleInfo role = FindRole(propIndex);
		if (role == null)
		{
			return -1;
		}
		if (HasUnlock(propIndex))
		{
			return 0;
		}
		int less = role.unlockValue - PlayerData.GetInt(Key_CardCount + propIndex, 0);
		return less > 0 ? less : 0;
	}

	/// <summary>
	/// Whether the player owns the role of the card prop.
	/// </summary>
	public bool HasUnlock(int propIndex)
	{
		RoleInfo role = FindRole(propIndex);
		return role != null && RoleManager.Instance.GetAvatarUidByIndex(role.roleIndex) != 0;
	}

	RoleInfo FindRole(int propIndex)
	{
		if (propIndex <= 0)
		{
			return null;
		}
		foreach (int roleIndex in RoleManager.Instance.allAvatarIndexList)
		{
			RoleInfo role = RoleManager.Instance.GetRoleInfo(roleIndex);
			if (role != null && role.unlockType == UnlockType.碎片解锁 && role.collectPropIndex == propIndex)
			{
				return role;
			}
		}
		return null;
	}

	/// <summary>
	/// Called with the new card count, keyed by the card prop.
	/// </summary>
	public EventDictionary<int, int> mEvent = EventDictionary<int, int>.Create();

	public int GetCardCount(int propIndex)
	{
		return PlayerData.GetInt(Key_CardCount + propIndex, 0);
	}

	/// <summary>
	/// Adds collected cards of a role and saves them; once there are enough, the role is given
	/// and its unlock tip shown (kept until the stage ends when a stage runs). Props that are no
	/// role card are ignored.
	/// </summary>
	public void OnCollectItem(int propIndex, int count)
	{
		RoleInfo role = FindRole(propIndex);
		if (role == null || count <= 0)
		{
			return;
		}
		int total = GetCardCount(propIndex) + count;
		PlayerData.SetInt(Key_CardCount + propIndex, total);
		mEvent.Execute(propIndex, total);
		if (HasUnlock(propIndex) || total < role.unlockValue)
		{
			return;
		}
		RoleManager.Instance.OnAvatarPurchased(role.roleIndex);
		if (SceneManager.IsInStage)
		{
			((IOnUnlockRole)UnLockRoleSystem.Instance).OnUnlockRole(role.roleIndex);
		}
		else
		{
			UITipMount.ShowTip(UITipId.RoleUnlockTip, Params.Factory.Create(role.roleIndex));
		}
	}
}
