/*
 * Remembers which role indexes are new to the player and keeps that set in player data. Start
 * loads the saved list and subscribes to two events. Getting a new avatar adds its role index, and
 * making a role the current one removes it. Each change to the set rewrites the saved list.
 * newRoles is null until Start runs, so IsNewRole depends on Start having been called. PrePurge
 * unsubscribes and Purge drops the singleton.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
/// <summary>
/// 记录 新的 战斗精灵
/// </summary>
public class NewRoleTipSystem:ISubModule,IPurge,IUpdate
{
    static NewRoleTipSystem s_instance;
    static public NewRoleTipSystem Instance
    {
        get
        {
            if (null == s_instance)
            {
                s_instance = new NewRoleTipSystem();
            }
            return s_instance;
        }
    }

    static readonly string Key_Record = "Key_NewRole_Record";
    public HashSet<int> newRoles { get; protected set; }

    public void Init()
    {

    }
    public void Start()
    {
        // A null or empty parse result yields an empty set rather than leaving newRoles null.
        var records = SerializeTool.ParseToArr(int.Parse, PlayerData.GetString(Key_Record, string.Empty), ",");
        if (records == null || records.Length == 0)
        {
            newRoles = new HashSet<int>();
        }
        else
        {
            newRoles = new HashSet<int>(records);
        }
        RoleManager.Instance.onGetNewAvatar += HandleOnGetNewRole;
        CurPlayerData.Instance.Del_OnSetCurRole += RemoveRecord;
    }

    StringBuilder buffer = new StringBuilder(1024);
    

    public void Update()
    {

    }

    public void PrePurge()
    {
        RoleManager.Instance.onGetNewAvatar -= HandleOnGetNewRole;
        CurPlayerData.Instance.Del_OnSetCurRole -= RemoveRecord;
    }

    public void Purge()
    {
        s_instance = null;
    }

    public bool IsNewRole(int roleIndex)
    {
        return newRoles.Contains(roleIndex);
    }

    /// <summary>
    /// The uid is mapped to a role index and unknown uids are ignored; the list is saved only when
    /// the index was not already in the set.
    /// </summary>
    private void HandleOnGetNewRole(uint uid)
    {
        RoleData.ID id = RoleManager.Instance.GetRoleDataID(uid);
        if (id == null)
        {
            return;
        }
        if (newRoles.Add(id.iRoleIndex))
        {
            Write();
        }
    }

    /// <summary>
    /// Choosing a role as the current role clears its new mark, and the list is saved only if the
    /// mark was present.
    /// </summary>
    private void RemoveRecord(uint uid)
    {
        RoleData.ID id = RoleManager.Instance.GetRoleDataID(uid);
        if (id == null)
        {
            return;
        }
        if (newRoles.Remove(id.iRoleIndex))
        {
            Write();
        }
    }

    /// <summary>
    /// Each index is followed by a separator, so the saved text ends with one; the shared buffer is
    /// emptied before and after use.
    /// </summary>
    private void Write()
    {
        buffer.Length = 0;
        foreach (var elem in newRoles)
        {
            buffer.Append(elem);
            buffer.Append(Const.stringSplitSymble1[0]);
        }
        PlayerData.SetString(Key_Record, buffer.ToString());
        buffer.Length = 0;
    }
}
