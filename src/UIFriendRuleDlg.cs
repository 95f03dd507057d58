/*
 * On Init the dialog takes the next unused panel depth for itself and puts a fresh copy of the
 * rule panel one depth above it, so the rule draws over the dialog. Closing destroys the dialog.
 */
using UnityEngine;



public class UIFriendRuleDlg : UIDisplayBase
{
	#region refer
	[SerializeField]
	private UIPanel rulePrefab;

	#endregion

	#region frame

	protected override void Init()
	{
		int d = UIPanel.nextUnusedDepth;

		var panel = GetComponent<UIPanel>();
		panel.depth = d;

		var rule = CommonFunctions.CreateGO<UIPanel>( rulePrefab );
		CommonFunctions.ResetTransform( rule.transform , transform );
		rule.depth = d + 1;

		rule.gameObject.SetActive( true );
	}

	#endregion

	#region function
	public void handleOnClose( )
	{
		Destroy( gameObject );
	}

	#endregion
}
