/*
 * Shows the current role's progress toward unlocking by collecting cards. OnShow subscribes to
 * count changes for the role's collect prop and OnHide unsubscribes from them. Refresh shows the
 * prop icon and a localized label of the current count against the required value, then activates
 * the panel. Both OnShow and OnHide look up the collect prop index when they are called, so they
 * only pair up while the role stays the same.
 */
using System;
using UnityEngine;
using Data;

[Serializable]
public class CardUnlock
{
    public GameObject go;
    public UISprite propIcon;
    public UILabel proc;

    public void OnShow()
    {
        RoleInfo role = CurPlayerData.Instance.avatarData.roleInfo;
        RoleCollectSystem.Instance.mEvent.RegistEvent(
            role.collectPropIndex,
            cb_OnCollectCard);
    }

    public void OnHide()
    {
        RoleInfo role = CurPlayerData.Instance.avatarData.roleInfo;
        RoleCollectSystem.Instance.mEvent.RemoveEvent(
            role.collectPropIndex,
            cb_OnCollectCard);
    }

    /// <summary>
    /// The count argument is ignored, because Refresh rereads the count from RoleCollectSystem.
    /// </summary>
    void cb_OnCollectCard(int num)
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
        PropInfo prop = PropManager.Instance.GetPropInfo(role.collectPropIndex);
        propIcon.spriteName = prop.PropIconName;

        UnlockCondition condition = role.unlockCondition;

        int currentProc =
                    RoleCollectSystem.Instance.GetCardCount(role.collectPropIndex);
        proc.text = string.Format(
            Localization.Get("UnlockRoleTip_Proc"),
            currentProc,
            condition.value);
        go.SetActive(true);
    }
}
