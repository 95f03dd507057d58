using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The roles of the catalog and which of them the player owns. An owned role has a uid: the
/// RoleData item category bits with the role index below them; 0 means not owned. Ownership is
/// saved in the player data; roles that need no unlock are owned from the start.
/// </summary>
public class RoleManager
{
    const string Key_OwnedRoles = "Key_OwnedRoles";
    const uint IndexMask = 0x0000FFFF;

    static RoleManager s_instance;
    public static RoleManager Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new RoleManager();
            }
            return s_instance;
        }
    }

    readonly Dictionary<int, RoleInfo> infos = new Dictionary<int, RoleInfo>();
    readonly Dictionary<int, RoleData> roles = new Dictionary<int, RoleData>();
    readonly HashSet<int> owned = new HashSet<int>();
    readonly Dictionary<int, Avatar> avatars = new Dictionary<int, Avatar>();

    /// <summary>
    /// The playable roles in catalog order, owned or not.
    /// </summary>
    public List<int> allAvatarIndexList = new List<int>();

    /// <summary>
    /// Called with the uid of a role the player has just got.
    /// </summary>
    public event Action<uint> onGetNewAvatar;

    /// <summary>
    /// Builds the role list from the role catalog and reads what the player owns.
    /// </summary>
    public void GeneratorAvatarList()
    {
        infos.Clear();
        roles.Clear();
        allAvatarIndexList.Clear();
        RoleList catalog = SceneGen.Instance.roleList;
        if (catalog != null && catalog.listRoleInfo != null)
        {
            foreach (RoleInfo info in catalog.listRoleInfo)
            {
                if (info == null || infos.ContainsKey(info.roleIndex))
                {
                    continue;
                }
                infos[info.roleIndex] = info;
                if (info.roleType == Role.Type.Avatar)
                {
                    allAvatarIndexList.Add(info.roleIndex);
                }
            }
        }
        foreach (int index in infos.Keys)
        {
            roles[index] = RoleData.Create(index);
        }

        owned.Clear();
        int[] saved = SerializeTool.ParseToArr(int.Parse, PlayerData.GetString(Key_OwnedRoles, string.Empty), ",");
        if (saved != null)
        {
            foreach (int index in saved)
            {
                if (allAvatarIndexList.Contains(index))
                {
                    owned.Add(index);
                }
            }
        }
        foreach (int index in allAvatarIndexList)
        {
            if (infos[index].unlockType == UnlockType.None)
            {
                owned.Add(index);
            }
        }
        if (owned.Count == 0 && allAvatarIndexList.Count > 0)
        {
            owned.Add(allAvatarIndexList[0]);
        }
        Save();
    }

    public static uint ToUid(int roleIndex)
    {
        return (uint)ItemType.RoleData | ((uint)roleIndex & IndexMask);
    }

    public RoleInfo GetRoleInfo(int roleIndex)
    {
        RoleInfo info;
        infos.TryGetValue(roleIndex, out info);
        return info;
    }

    public RoleInfo GetRoleInfoByIndex(int roleIndex)
    {
        return GetRoleInfo(roleIndex);
    }

    /// <summary>
    /// Null when the uid is no role uid or names an unknown role.
    /// </summary>
    public RoleData.ID GetRoleDataID(uint uid)
    {
        RoleData data = GetRoleData(uid);
        return data != null ? data.id : null;
    }

    public RoleData GetRoleData(uint uid)
    {
        if ((uid & (uint)ItemType._CatTrait) != (uint)ItemType.RoleData)
        {
            return null;
        }
        RoleData data;
        roles.TryGetValue((int)(uid & IndexMask), out data);
        return data;
    }

    /// <summary>
    /// The uid of an owned role, 0 when the player does not own it.
    /// </summary>
    public uint GetAvatarUidByIndex(int roleIndex)
    {
        return owned.Contains(roleIndex) ? ToUid(roleIndex) : 0;
    }

    public bool IsAvatarPurchased(uint uid)
    {
        RoleData.ID id = GetRoleDataID(uid);
        return id != null && owned.Contains(id.iRoleIndex);
    }

    public bool HasPurchaseAllRole()
    {
        foreach (int index in allAvatarIndexList)
        {
            if (!owned.Contains(index))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// A random role the player does not own yet, int.MinValue when there is none.
    /// </summary>
    public int GetRandomRoleIndex()
    {
        List<int> left = allAvatarIndexList.FindAll(index => !owned.Contains(index));
        if (left.Count == 0)
        {
            return int.MinValue;
        }
        return left[UnityEngine.Random.Range(0, left.Count)];
    }

    /// <summary>
    /// The first role that needs no unlock, else the first role; 0 with an empty catalog.
    /// </summary>
    public int GetDefaultRoleIndex()
    {
        foreach (int index in allAvatarIndexList)
        {
            if (infos[index].unlockType == UnlockType.None)
            {
                return index;
            }
        }
        return allAvatarIndexList.Count > 0 ? allAvatarIndexList[0] : 0;
    }

    /// <summary>
    /// Gives the role to the player, saves, and tells the listeners; nothing for an unknown or
    /// already owned role.
    /// </summary>
    public void OnAvatarPurchased(RoleData.ID id)
    {
        if (id == null || !roles.ContainsKey(id.iRoleIndex) || !owned.Add(id.iRoleIndex))
        {
            return;
        }
        Save();
        if (onGetNewAvatar != null)
        {
            onGetNewAvatar(ToUid(id.iRoleIndex));
        }
    }

    /// <summary>
    /// The same for a role given by its index (an award's item id).
    /// </summary>
    public void OnAvatarPurchased(int roleIndex)
    {
        OnAvatarPurchased(RoleData.ID.Create(roleIndex));
    }

    /// <summary>
    /// The role's character in the scene, made hidden from its model on first use; null for an
    /// unknown role.
    /// </summary>
    public Avatar FetchAvatar(RoleData.ID id)
    {
        RoleData data;
        if (id == null || !roles.TryGetValue(id.iRoleIndex, out data))
        {
            Debugger.LogError("unknown role " + (id != null ? id.iRoleIndex.ToString() : "null"));
            return null;
        }
        Avatar avatar;
        if (avatars.TryGetValue(id.iRoleIndex, out avatar) && avatar)
        {
            return avatar;
        }
        GameObject go = SceneGen.Instance.roleList.GetRolePrefab(data.roleInfo.modelName);
        if (go == null)
        {
            go = new GameObject(data.roleInfo.modelName);
        }
        go.SetActive(false);
        avatar = go.GetComponent<Avatar>();
        if (avatar == null)
        {
            avatar = go.AddComponent<Avatar>();
        }
        avatar.Init(data);
        avatars[id.iRoleIndex] = avatar;
        return avatar;
    }

    void Save()
    {
        PlayerData.SetString(Key_OwnedRoles, SerializeTool.CollectionToString(owned, ","));
    }

	/// <summary>
	/// The character of the current role (the runner in a run).
	/// </summary>
	public Avatar GetActiveAvatar()
	{
		if (SimDriving.Instance && SimDriving.Instance.GetAvatar())
		{
			return SimDriving.Instance.GetAvatar();
		}
		RoleData data = CurPlayerData.Instance.avatarData;
		return data != null ? FetchAvatar(data.id) : null;
	}

	/// <summary>
	/// The boss shown on the road now (its id and level); 0 when none.
	/// </summary>
	public int shownBossId { get; private set; }
	public int shownBossLevel { get; private set; }

	public void ShowBoss(int bossId, int level)
	{
		shownBossId = bossId;
		shownBossLevel = level;
	}

	/// <summary>
	/// The role enters a new stage: no boss is on the road yet.
	/// </summary>
	public void OnEnterStage()
	{
		ShowBoss(0, 0);
	}
}
