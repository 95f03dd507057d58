/*
 * Shows a role that has just been unlocked: on show it reads a role index from the NewUITip param,
 * sets the label and places that role's reloading prefab under rolePos on the NGUI layer playing
 * Idle. Hiding destroys the model, and a click dispatches the close event and destroys the tip.
 */
using UnityEngine;

public class UnlockRoleTip : UIDisplayBase
{
    [SerializeField]
    private UITexture renderTex;

    [SerializeField]
    private UILabel name;

    Avatar avatar;

    [SerializeField]
    private GameObject rolePos;

    GameObject role;
    
    public void handleOnClick()
    {
        EventDispatchers.Dispatch(EventKeys.EventKey_CloseUnlockRoleTip, null);

        // Deactivated first so it vanishes this frame, since Destroy takes effect only at the end
        // of the frame.
        gameObject.SetActive(false);
        Destroy(gameObject);
    }

    protected override void OnShow()
    {
        NewUITip tip = GetComponent<NewUITip>();

        // The tip param must carry an int role index; it drives both the avatar lookup and the
        // prefab choice.
        RenderRole(tip.mParam.GetInt());
    }

    protected override void OnHide()
    {
        if (role)
        {
            Destroy(role);
        }
    }

    void RenderRole(int roleIndex)
    {
        avatar = RoleManager.Instance.FetchAvatar(RoleData.ID.Create(roleIndex));
        name.text = "成功解锁" + avatar.m_data.roleName;

        int curLevel = ReloadingSys.Instance.getCurReload(roleIndex);
        // The model comes from the reloading entry at the role's current level.
        ReloadingInfo reloading = ReloadingSys.Instance.getReInfo(roleIndex, curLevel);

        role = SceneGen.Instance.reloadingList.GetReloadingPrefab(reloading.prefabName);

        role.transform.parent = rolePos.transform;
        role.transform.localPosition = Vector3.zero;
        role.transform.localRotation = Quaternion.Euler(Vector3.zero);
        role.transform.localScale = new Vector3(0.564f, 0.564f, 0.564f);

        // The array includes role itself, so every transform in the model moves to the NGUI layer.
        Transform[] trans = role.GetComponentsInChildren<Transform>();

        foreach (Transform t in trans)
        {
            t.gameObject.layer = LayerMask.NameToLayer("NGUI");
        }

        role.layer = LayerMask.NameToLayer("NGUI");

        role.GetComponent<Animation>().Play("Idle");
    }
}
