/// <summary>
/// A role as the game uses it: its id and the catalog entry behind it.
/// </summary>
public class RoleData
{
    public class ID
    {
        public readonly int iRoleIndex;

        ID(int roleIndex)
        {
            iRoleIndex = roleIndex;
        }

        public static ID Create(int roleIndex)
        {
            return new ID(roleIndex);
        }
    }

    public readonly ID id;

    /// <summary>
    /// Null for an index the catalog does not know.
    /// </summary>
    public readonly RoleInfo roleInfo;

    RoleData(ID id, RoleInfo info)
    {
        this.id = id;
        this.roleInfo = info;
    }

    public static RoleData Create(int roleIndex)
    {
        return new RoleData(ID.Create(roleIndex), RoleManager.Instance.GetRoleInfo(roleIndex));
    }

    public int roleIndex { get { return id.iRoleIndex; } }

    public string picName { get { return roleInfo != null ? roleInfo.PicName : string.Empty; } }

    public string roleName { get { return roleInfo != null ? roleInfo.RoleName : string.Empty; } }

    public Role.Type roleType { get { return roleInfo != null ? roleInfo.roleType : Role.Type.Avatar; } }

    /// <summary>
    /// The coin price of a role unlocked with coins, else 0.
    /// </summary>
    public int UnlockGold { get { return UnlockValue(UnlockType.金币解锁); } }

    /// <summary>
    /// The jewel price of a role unlocked with jewels, else 0.
    /// </summary>
    public int unLockPrice { get { return UnlockValue(UnlockType.钻石解锁); } }

    int UnlockValue(UnlockType type)
    {
        return roleInfo != null && roleInfo.unlockType == type ? roleInfo.unlockValue : 0;
    }

    /// <summary>
    /// The role's skills (their skill table indexes).
    /// </summary>
    public int[] propertyIndexs { get { return SkillManager.Instance.GetRoleSkillIndexes(roleIndex); } }
}
