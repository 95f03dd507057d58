/*
 * Hosts the store content prefab for the Shop_Store type and keeps SceneGen's flags in step while
 * shown. On show it hides the role camera, remembering its prior state, sets the dialog flags,
 * puts its panel on the next free depth with content one above, and takes a close delegate from
 * the parameter. On hide it undoes these.
 */
using UnityEngine;

public class UIStoreDlg : UIDisplayBase {
    [SerializeField] DinDin_StoreContent prefab;
    DinDin_StoreContent content;

    [SerializeField]private UIPanel panel;

	System.Action op;

	protected override void Init ()
	{
        content = CommonFunctions.CreateGO(prefab);
        CommonFunctions.ResetTransform(content.transform, transform);

        int depth = GetComponent<UIPanel>().depth;

        content.SetParam(ShopType.Shop_Store);
	}

	protected override void OnShow ()
	{
        if (SceneGen.Instance.camera_Role)
        {
            bCamera_role = SceneGen.Instance.camera_Role.activeSelf;
            SceneGen.Instance.SetCameraRoleVisible(false);
        }
        SceneGen.Instance.IsShowDlg = true;
        SceneGen.Instance.IsShowDlg_UIStoreDlg = true;
        
        panel.depth = UIPanel.nextUnusedDepth;
        content.Depth = panel.depth + 1;

		UINewDlg dlg = GetComponent<UINewDlg> ();
		if (dlg == null || dlg.mParam == null)
			return;
		op = dlg.mParam.GetDel();
    }
    /// <summary>
    /// Whether the role camera was active before the store opened; restored on hide.
    /// </summary>
    bool bCamera_role;
    protected override void OnHide()
    {
        if (SceneGen.Instance.camera_Role)
        {
            SceneGen.Instance.SetCameraRoleVisible(bCamera_role);
        }
        // IsShowDlg stays set while a common skill or level-up dialog is still open.
        if (!SceneGen.Instance.IsShowDLg_CommonSkill_Or_Levup_Dlg)
        {
            SceneGen.Instance.IsShowDlg = false;
        }
        SceneGen.Instance.IsShowDlg_UIStoreDlg = false;

        // With the prepare window showing and no such dialog open, the role camera is forced
        // visible, overriding the restored state.
        if (Hlw3_NewPrepareWindow.Instance && Hlw3_NewPrepareWindow.Instance.isShow && !SceneGen.Instance.IsShowDLg_CommonSkill_Or_Levup_Dlg)
        {
            SceneGen.Instance.SetCameraRoleVisible(true);
        }
    }
	public void handleOnClose()
	{
		if (op != null)
			op ();
		GameObject.Destroy (gameObject);
	}
}
