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
}
