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
	/// The uid of the current role, 0 when there is none; setting an owned role's uid makes it the
	/// current role.
	/// </summary>
	public uint curRoleUid
	{
		get
		{
			RoleData data = avatarData;
			return data != null ? RoleManager.ToUid(data.roleIndex) : 0;
		}
		set
		{
			RoleData.ID id = RoleManager.Instance.GetRoleDataID(value);
			if (id != null && RoleManager.Instance.IsAvatarPurchased(value))
			{
				PlayerData.SetInt(Key_CurRoleIndex, id.iRoleIndex);
			}
		}
	}
}
