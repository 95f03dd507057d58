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
}
