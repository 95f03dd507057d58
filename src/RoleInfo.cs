using System;

/// <summary>
/// One role as the role catalog (SceneGen.roleList) describes it.
/// </summary>
[Serializable]
public class RoleInfo
{
    public int roleIndex;
    public string RoleName;
    public string PicName;

    /// <summary>
    /// Name of the model prefab in the role catalog.
    /// </summary>
    public string modelName;
    public Role.Type roleType = Role.Type.Avatar;

    public UnlockType unlockType = UnlockType.None;
    public int unlockValue;

    /// <summary>
    /// The prop whose cards unlock the role (fragment unlock).
    /// </summary>
    public int collectPropIndex;

    /// <summary>
    /// The score mission level that unlocks the role; 0 or less when it has none.
    /// </summary>
    public int scoreMissionLev;

    /// <summary>
    /// Percent taken off the damage the role suffers in a duel.
    /// </summary>
    public int fightBuff;

    public UnlockCondition unlockCondition
    {
        get { return new UnlockCondition(unlockType, unlockValue); }
    }
}
