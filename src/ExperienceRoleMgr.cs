/*
 * Once per day, on an endless stage, picks a random role and sets it as both the recommended and
 * the current role, then removes itself from the RoleResetSystem role chain. The constructor
 * removes it at once if the stored date is already today or every role is purchased. Clearing mgr
 * on release makes later releases do nothing.
 */
using UnityEngine;
using System;

public class ExperienceRoleMgr : ISetRoleChain
{
    const string key = "ExperienceRole_Time";

    RoleResetSystem mgr;

    public ExperienceRoleMgr()
    {
        mgr = RoleResetSystem.Instance;

        DateTime before = DateTime.MinValue;
        string str = PlayerData.GetString(key, string.Empty);
        if (!string.IsNullOrEmpty(str))
        {
            // Parses the short date string written by SetCurRole; an empty value leaves MinValue,
            // so the link stays active.
            before = DateTime.Parse(str);
        }
        if (before.Date == DateTime.Today || RoleManager.Instance.HasPurchaseAllRole())
        {
            ReleaseSelf();
        }
    }

    #region ISetRoleChain implementation

    public int priority { get { return 1000; }}

    public bool SetCurRole()
    {
        int mapId = SceneManager.Instance.GetCurrentStageID();
        StageManager.StageType stageType = StageManager.Instance.GetStageType(mapId);
        if (stageType != StageManager.StageType.Endless)
        {
            return false;
        }

        // The day is recorded before the purchase check, so it counts as used even when no role
        // gets set.
        PlayerData.SetString(key, DateTime.Today.ToShortDateString());

        if (RoleManager.Instance.HasPurchaseAllRole())
        {
            ReleaseSelf();
            return false;
        }

        int idx = RoleManager.Instance.GetRandomRoleIndex();
        CurPlayerData.Instance.SetRecommendRole(idx);

        Debugger.Log("recommend role :" + idx);
        CurPlayerData.Instance.setCurPlayer(idx);

        ReleaseSelf();

        return true;
    }

    #endregion

    void ReleaseSelf()
    {
        clearListeners();
    }

    void clearListeners()
    {
        if (mgr != null)
        {
            mgr.RemoveFromSetRoleChain(this);
            mgr = null;
        }
    }
}
