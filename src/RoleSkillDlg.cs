using UnityEngine;

/// <summary>
/// The role skill dialog: one row per skill of the current role, where each skill is upgraded.
/// </summary>
public class RoleSkillDlg : UIDisplayBase
{
	/// <summary>
	/// The rows, hidden in the view until they get a skill.
	/// </summary>
	[SerializeField]
	UIProperty[] rows;

	[SerializeField]
	GameObject btnClose;

	protected override void Init()
	{
		if (btnClose != null)
		{
			UIEventListener.Get(btnClose).onClick = delegate { UIDlgMount.UnMount(UIDlgId.RoleSkill); };
		}
	}

	protected override void OnShow()
	{
		Properties props = PropertyMgr.Instance.GetProperties(CurPlayerData.Instance.curRoleUid);
		int count = props != null ? props.Count : 0;
		for (int i = 0; i < rows.Length; i++)
		{
			if (i < count)
			{
				rows[i].SetParam(props[i]);
			}
			rows[i].gameObject.SetActive(i < count);
		}
	}
}
