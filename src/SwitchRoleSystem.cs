/*
 * Switches the displayed player role by running registered animation handlers around the change.
 * SwitchRole records the target and calls tOut on each handler. The RoleChangeTween registered in
 * Start calls onFinish when its move-out ends, which hides the old avatar, sets and shows the new
 * one, then calls tUpdate and tIn on each handler. isTweening ignores new switches in between.
 * While enabled, a newly obtained avatar is placed straight at the home scene's role junction,
 * with no animation.
 */
using UnityEngine;
using System.Collections.Generic;
using NSRoleSwitchSystem;

public class SwitchRoleSystem : ISubModule,IPurge,IUpdate
{
    private static SwitchRoleSystem _instance = null;

    private int iNextRoleIndex = 0;

    private RoleManager roleMgr = null;

    /// <summary>
    /// Set by SwitchRole and cleared in onFinish or cb_getNewAvatar.
    /// </summary>
    private bool isTweening = false;

    public List<int> displayRoleIndexList
    {
        get
        {
            return RoleManager.Instance.allAvatarIndexList;
        }
    }

    private List<IOnRoleChange> tweenList = new List<IOnRoleChange>();

    /// <summary>
    /// Must be called after Start, since roleMgr is assigned there. Enabling twice subscribes the
    /// handler twice.
    /// </summary>
    public void SetEnable(bool en)
    {
        if(en)
        {
            roleMgr.onGetNewAvatar += cb_getNewAvatar;
        }
        else
        {
            roleMgr.onGetNewAvatar -= cb_getNewAvatar;
        }
    }

    public static SwitchRoleSystem Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new SwitchRoleSystem();
            }
            return _instance;
        }
    }

    void ISubModule.Init()
    {

    }

    void ISubModule.Start()
    {
        RegistOnChange(new RoleChangeTween(onFinish));
        roleMgr = RoleManager.Instance;
    }

    void IPurge.Purge()
    {
        _instance = null;
    }

    void IPurge.PrePurge()
    {
    }

    void IUpdate.Update()
    {

    }
    public void SwitchToLeft()
    {
        // Wraps around: going left from position 0 reaches the last position, so a list of 4 gives
        // 3.
        int iIndex = GetCurIndex - 1;
        if (iIndex < 0)
        {
            iIndex = displayRoleIndexList.Count - 1;
        }
        SwitchRole(displayRoleIndexList[iIndex]);
    }

    public void SwitchToRight()
    {
        int iIndex = GetCurIndex + 1;
        if (iIndex >= displayRoleIndexList.Count)
        {
            iIndex = 0;
        }
        SwitchRole(displayRoleIndexList[iIndex]);
    }

    public void SwitchRole(int iRoleIndex)
    {
        if (isTweening)
        {
            return;
        }
        isTweening = true;
        iNextRoleIndex = iRoleIndex;

        foreach (var item in tweenList)
        {
            item.tOut();
        }
    }

    public void RegistOnChange(IOnRoleChange ic)
    {
        tweenList.Add(ic);
    }

    public void RemoveOnChange(IOnRoleChange ic)
    {
        tweenList.Remove(ic);
    }

    private int getCurRoleListIndex(int roleIndex)
    {
        int i = 0;
        for (; i < displayRoleIndexList.Count; ++i)
        {
            if (roleIndex == displayRoleIndexList[i])
            {
                break;
            }
        }
        // Returns -1 when the role is not in the list.
        return i == displayRoleIndexList.Count ? -1 : i;
    }
    //在动画隐藏完成后回调
    private void onFinish()
    {
        Debug.Log("OnFinish");
        //先隐藏
        Avatar curAvatar = CurPlayerData.Instance.avatar;
        // The old avatar is deactivated before setCurPlayer changes which avatar CurPlayerData
        // holds.
        curAvatar.gameObject.SetActive(false);

        isTweening = false;
        CurPlayerData.Instance.setCurPlayer(iNextRoleIndex);
        CurPlayerData.Instance.ShowAvatar();
        if (UIReloading.Instance != null)
        {
            UIReloading.Instance.resetIcon(iNextRoleIndex);
        }
        DispatchEvent();
    }

    int GetCurIndex
    {
        get
        {
            int iRoleIndex = CurPlayerData.Instance.avatarDataId.iRoleIndex;
            int iIndex = getCurRoleListIndex(iRoleIndex);
            // A current role missing from the list counts as position 0, so left and right then
            // move from the first entry.
            return iIndex == -1 ? 0 : iIndex;
        }
    }

    void cb_getNewAvatar(uint uid)
    {
        if (CurPlayerData.Instance.avatarDataId.iRoleIndex == CurPlayerData.Instance.iRecommendRole)
        {
            CurPlayerData.Instance.ResetRecommendRole();
        }
        CurPlayerData data = CurPlayerData.Instance;
        data.HideAvatar();
        data.curRoleUid = uid;

        Avatar ava = data.avatar;
        // The new avatar copies its local position, rotation and scale from the home scene's role
        // junction.
        Transform junct = HomeMgr.Instance.curGo.roleJunct;
        ava.transform.localPosition = junct.localPosition;
        ava.transform.localEulerAngles = junct.localEulerAngles;
        ava.transform.localScale = junct.localScale;
        data.ShowAvatar();

        SceneManager.Instance.playTimes = 0;
        // Clears the switch flag and only refreshes handlers with tUpdate; no move-in is played
        // here.
        isTweening = false;
        foreach (var item in tweenList)
        {
            item.tUpdate();
        }
    }

    private void DispatchEvent()
    {
        foreach (var item in tweenList)
        {
            item.tUpdate();
            item.tIn();
        }
    }

}
