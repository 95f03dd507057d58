using UnityEngine;

/// <summary>
/// A playable character in the scene, made by RoleManager.FetchAvatar from its role's model.
/// </summary>
public class Avatar : Role
{
    public RoleData m_data;
    public RoleData.ID mId;

    public void Init(RoleData data)
    {
        m_data = data;
        mId = data.id;
    }

    /// <summary>
    /// The role's share, in percent, taken off the damage the character suffers in a duel.
    /// </summary>
    public int GetFightBuff()
    {
        return m_data != null && m_data.roleInfo != null ? m_data.roleInfo.fightBuff : 0;
    }

	/// <summary>
	/// The character's health in a run.
	/// </summary>
	public float HP = 100f;
	public float MaxHP = 100f;

	public void AddHPPercent(int percent)
	{
		AddHPDirectly((int)(MaxHP * percent / 100f));
	}

	public void AddHPDirectly(int value)
	{
		HP = Mathf.Clamp(HP + value, 0f, MaxHP);
	}
}
