/*
 * Lays out the role selection slots and keeps the highlighted slot in step with the current role.
 * Init finds a child Sprite0, Sprite1 and so on for each entry in SwitchRoleSystem's display list,
 * positions it, and maps its role index to the slot in rmDict. OnShow registers for role change
 * notifications, resets every slot and enlarges the current role's slot; the callbacks tOut and
 * tIn move that highlight. A click switches role and adjusts the prepare window's decorations, and
 * OnHide can replay the last click before unregistering.
 */
using System.Collections.Generic;
using UnityEngine;

public class UISelectRoleModels : UIDisplayBase, IOnRoleChange
{
    [SerializeField]
    UISelectRoleModel prefab;

    [SerializeField]
    Transform junct;

    UISelectRoleModel[] list;

    UISelectRoleModel curUISelectRoleModel = null;

    [SerializeField]
    [Header("间距")]
    int width = 100;

    /// <summary>
    /// Maps a role index to its slot; if the display list repeats an index, the later slot replaces
    /// the earlier one.
    /// </summary>
    private Dictionary<int, UISelectRoleModel> rmDict = new Dictionary<int, UISelectRoleModel>();

    // Use this for initialization
    protected override void Init()
    {
        List<int> roleIndexList = SwitchRoleSystem.Instance.displayRoleIndexList;
        Debug.Log("Init()");
        for (int i = 0; i < roleIndexList.Count; i++)
        {
            UISelectRoleModel uism = transform.FindChild($"Sprite{i}").GetComponent<UISelectRoleModel>();
            // With the default width of 100, slot 0 sits at x -253 and slot 2 at -53, all at y
            // 329.
            uism.transform.localPosition = new Vector3(-253 + width * i, 329, 0);

            rmDict[roleIndexList[i]] = uism;

            uism.SetRoleIndex(roleIndexList[i]);
        }
    }

    protected override void OnShow()
    {
        SwitchRoleSystem.Instance.RegistOnChange(this);

        ResizeAll();

        // For a role with no slot, GetCurModel returns the shared Null object, so this call does
        // nothing.
        GetCurModel().Selected();
        // 转回前面准备界面使一开始选中的角色还原造型
        curUISelectRoleModel = null;
    }

    protected override void OnHide()
    {
        // The click is replayed only if a role was clicked since the last show and the current and
        // selected uids are equal.
        if (curUISelectRoleModel != null && CurPlayerData.Instance.curRoleUid == CurPlayerData.Instance.selectedUid)
        {
            Debug.Log($"OnHide()-----  CurPlayerData.Instance.curRoleUid = {CurPlayerData.Instance.curRoleUid}, CurPlayerData.Instance.selectedUid = {CurPlayerData.Instance.selectedUid}");
            HandleOnClickRole(curUISelectRoleModel);

            curUISelectRoleModel = null;
        }

        SwitchRoleSystem.Instance.RemoveOnChange(this);
    }

    private void ResizeAll()
    {
        foreach (UISelectRoleModel urm in rmDict.Values)
        {
            // The scale is set to one at once, and UnSelected also tweens to one and re-enables
            // the slot's button.
            urm.transform.localScale = Vector3.one;
            urm.UnSelected();
        }
    }

    public void tOut()
    {
        GetCurModel().UnSelected();
    }

    public void tIn()
    {
        GetCurModel().Selected();
    }

    public void tUpdate()
    {
    }

    public void HandleOnClickRole(UISelectRoleModel model)
    {
        Debug.Log($"HandleOnClickRole idx = {model.roleIndex}");
        SwitchRoleSystem.Instance.SwitchRole(model.roleIndex);
        
        Hlw3_NewPrepareWindow.Instance.RemoveHlw_eye();
        Hlw3_NewPrepareWindow.Instance.RemoveHlw_water();
        // This requires the house object to have a Show_00/Roulette child, which is turned on for
        // every role switch.
        HomeMgr.Instance.curGo.house.transform.FindChild("Show_00/Roulette").gameObject.SetActive(true);
        // Role index 4 gets the extra background; every other role removes the background and the
        // glass.
        if (model.roleIndex == 4)
        {
            Hlw3_NewPrepareWindow.Instance.AddHlw_bg();
        }
        else
        {
            Hlw3_NewPrepareWindow.Instance.RemoveHlw_bg();
            Hlw3_NewPrepareWindow.Instance.RemoveHlw_glass();
        }

        
        curUISelectRoleModel = model;
    }

    IUISelectRoleModel GetCurModel()
    {
        UISelectRoleModel uiRoleModel;
        // The lookup is keyed by the avatar's role index and falls back to the no-op Null model
        // when that index has no slot.
        if(rmDict.TryGetValue(CurPlayerData.Instance.avatarDataId.iRoleIndex, out uiRoleModel))
        {
            return uiRoleModel;
        }
        else
        {
            return UISelectRoleModel.Null;
        }
    }
}
