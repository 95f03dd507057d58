using UnityEngine;

/// <summary>
/// The role the player runs with and its character in the scene. The chosen role is kept in the
/// player data; a role the player does not own, or none chosen yet, falls back to the default
/// role.
/// </summary>
public class CurPlayerData
{
	public enum State
	{
		Show,
		Hide,
		Destroy,
	}

	const string Key_CurRoleIndex = "Key_CurRoleIndex";

	static CurPlayerData s_instance;
	public static CurPlayerData Instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = new CurPlayerData();
			}
			return s_instance;
		}
	}

	Avatar mAvatar;

	/// <summary>
	/// The current role's data; null when the player owns no role.
	/// </summary>
	public RoleData avatarData
	{
		get
		{
			RoleManager roles = RoleManager.Instance;
			if (mChosen != int.MinValue && roles.GetRoleData(RoleManager.ToUid(mChosen)) != null)
			{
				return roles.GetRoleData(RoleManager.ToUid(mChosen));
			}
			uint uid = roles.GetAvatarUidByIndex(PlayerData.GetInt(Key_CurRoleIndex, roles.GetDefaultRoleIndex()));
			if (uid == 0)
			{
				uid = roles.GetAvatarUidByIndex(roles.GetDefaultRoleIndex());
			}
			return roles.GetRoleData(uid);
		}
	}

	/// <summary>
	/// Show brings out the current role's character (hiding another role's), Hide hides it,
	/// Destroy removes it from the scene.
	/// </summary>
	public void SetState(State state)
	{
		switch (state)
		{
			case State.Show:
				RoleData data = avatarData;
				Avatar avatar = data != null ? RoleManager.Instance.FetchAvatar(data.id) : null;
				if (mAvatar && mAvatar != avatar)
				{
					mAvatar.gameObject.SetActive(false);
				}
				mAvatar = avatar;
				if (mAvatar)
				{
					mAvatar.gameObject.SetActive(true);
				}
				break;
			case State.Hide:
				if (mAvatar)
				{
					mAvatar.gameObject.SetActive(false);
				}
				break;
			case State.Destroy:
				if (mAvatar)
				{
					Object.Destroy(mAvatar.gameObject);
				}
				mAvatar = null;
				break;
		}
	}

	/// <summary>
	/// The role chosen in this run of the program, owned or not (a preview or a trial role);
	/// int.MinValue until one is chosen.
	/// </summary>
	int mChosen = int.MinValue;

	/// <summary>
	/// The role lent for the next run (the trial or the random role); -1 when there is none.
	/// </summary>
	public int iRecommendRole = -1;

	/// <summary>
	/// Called with the uid of the role that has just become the current role.
	/// </summary>
	public event System.Action<uint> Del_OnSetCurRole;

	/// <summary>
	/// The current role's character, made on first use.
	/// </summary>
	public Avatar avatar
	{
		get
		{
			RoleData data = avatarData;
			if (data == null)
			{
				return null;
			}
			if (!mAvatar || mAvatar.mId == null || mAvatar.mId.iRoleIndex != data.roleIndex)
			{
				mAvatar = RoleManager.Instance.FetchAvatar(data.id);
			}
			return mAvatar;
		}
	}

	public RoleData.ID avatarDataId
	{
		get { return avatarData.id; }
	}

	/// <summary>
	/// The uid of the current role, owned or not; setting it makes that role current.
	/// </summary>
	public uint curRoleUid
	{
		get { return RoleManager.ToUid(avatarData.roleIndex); }
		set
		{
			RoleData.ID id = RoleManager.Instance.GetRoleDataID(value);
			if (id != null)
			{
				setCurPlayer(id.iRoleIndex);
			}
		}
	}

	/// <summary>
	/// The uid of the owned role the player last chose, the one kept in the player data.
	/// </summary>
	public uint selectedUid
	{
		get
		{
			RoleManager roles = RoleManager.Instance;
			uint uid = roles.GetAvatarUidByIndex(PlayerData.GetInt(Key_CurRoleIndex, roles.GetDefaultRoleIndex()));
			return uid != 0 ? uid : roles.GetAvatarUidByIndex(roles.GetDefaultRoleIndex());
		}
	}

	/// <summary>
	/// True while the current role is the role lent for this run.
	/// </summary>
	public bool isRecommendRole
	{
		get { return iRecommendRole >= 0 && avatarData != null && avatarData.roleIndex == iRecommendRole; }
	}

	/// <summary>
	/// Makes the role current; an owned role is also saved as the player's choice. Unknown roles
	/// change nothing.
	/// </summary>
	public void setCurPlayer(int roleIndex)
	{
		uint uid = RoleManager.ToUid(roleIndex);
		if (RoleManager.Instance.GetRoleData(uid) == null)
		{
			return;
		}
		mChosen = roleIndex;
		if (RoleManager.Instance.IsAvatarPurchased(uid))
		{
			PlayerData.SetInt(Key_CurRoleIndex, roleIndex);
		}
		if (Del_OnSetCurRole != null)
		{
			Del_OnSetCurRole(uid);
		}
	}

	public void ShowAvatar()
	{
		SetState(State.Show);
	}

	public void HideAvatar()
	{
		SetState(State.Hide);
	}

	public void SetRecommendRole(int roleIndex)
	{
		iRecommendRole = roleIndex;
	}

	public void ResetRecommendRole()
	{
		iRecommendRole = -1;
	}
}
