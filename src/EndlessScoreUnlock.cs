/*
 * Serializable UI section that shows how far the current role is from being unlocked by endless
 * score. OnShow subscribes to the endless-score event and OnHide removes that subscription. Each
 * event calls Refresh, which rewrites the label. Show and Hide only toggle the object and leave
 * the subscription unchanged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


[System.Serializable]
public class EndlessScoreUnlock
{
    public GameObject go;
    public UILabel desc;
    #region 事件
    public void OnShow()
    {
        EventDispatchers.Regist(EventKeys.EventKey_EndlessScore, cb_OnScoreMission);
    }
    public void OnHide()
    {
        EventDispatchers.Remove(EventKeys.EventKey_EndlessScore, cb_OnScoreMission);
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
        // The unlock value is put into the localized template unchanged.
        desc.text = string.Format(Localization.Get("UnlockRoleTip_endlessScore"), condition.value);
    }
}
