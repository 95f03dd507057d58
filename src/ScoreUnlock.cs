/*
 * Shows the current role's score-mission unlock requirement. Refresh writes the required value
 * into a description label and the current score mission ID against that value into a progress
 * label, then activates the panel. OnShow makes every score-mission-finish event rerun Refresh and
 * OnHide removes that, so the two must be called in pairs.
 */
using Logic;
using System;
using UnityEngine;

[Serializable]
public class ScoreUnlock
{
    public GameObject go;
    public UILabel desc;
    public UILabel proc;

    public void OnShow()
    {
        EventDispatchers.Regist(
            EventKeys.EventKey_ScoreMissionFinish,
            cb_OnScoreMission);
    }

    public void OnHide()
    {
        EventDispatchers.Remove(
            EventKeys.EventKey_ScoreMissionFinish,
            cb_OnScoreMission);
    }

    void cb_OnScoreMission(Events.IEvent e)
    {
        Refresh();
    }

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
        RoleInfo role = CurPlayerData.Instance.avatarData.roleInfo;
        UnlockCondition condition = role.unlockCondition;
        desc.text = string.Format(
            Localization.Get("UnlockRoleTip_Score"),
            condition.value);

        // 当期分数关卡
        int currentMission
            = ScoreMissionManager.Instance.currentMission.CurrentScoreMission.ID;

        // For example, mission ID 7 with a required value of 10 is shown as progress 7 against 10.
        proc.text = string.Format(
            Localization.Get("UnlockRoleTip_Proc"),
            currentMission,
            condition.value);

        go.SetActive(true);
    }
}
