/*
 * Serializable UI section that shows the stage requirement for unlocking the current role. It is
 * subscribed to the stage-role event between OnShow and OnHide. Each event rewrites the label
 * through Refresh, while Show and Hide only toggle the object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class StageUnlock
{
    public GameObject go;
    public UILabel desc;
    #region 事件
    public void OnShow()
    {
        EventDispatchers.Regist(EventKeys.EventKey_StageRole, cb_OnScoreMission);
    }
    public void OnHide()
    {
        EventDispatchers.Remove(EventKeys.EventKey_StageRole, cb_OnScoreMission);
    }
    void cb_OnScoreMission(Events.IEvent e)
    {
        this.Refresh();
    }
    #endregion
    public void Show()
    {
        go.SetActive(true);
    }
    public void Hide()
    {
        go.SetActive(false);
    }
    public void Refresh()
    {
        RoleInfo roleInfo = CurPlayerData.Instance.avatarData.roleInfo;
        UnlockCondition condition = roleInfo.unlockCondition;
        // The label shows the value minus 100, so a value of 105 is displayed as 5.
        desc.text = string.Format(Localization.Get("UnlockRoleTip_Stage"), condition.value - 100);
    }
}
