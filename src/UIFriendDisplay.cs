/*
 * Switches between an empty-state view and the friends view, depending on whether the friend list
 * is null or empty. It redraws whenever FriendSystem raises its refresh event while shown. In the
 * empty state the button moves to a fixed anchor, and a rule panel is created once under the empty
 * view and reused.
 */
using System.Collections.Generic;

using UnityEngine;



public class UIFriendDisplay : UIDisplayBase
{
	#region refer
	[SerializeField]
	private GameObject noFriend;
	[SerializeField]
	private UIPanel RulePrefab;
	[SerializeField]
	private GameObject friends;
	[SerializeField]
	private Transform btnPos;
	[SerializeField]
	private Transform btn;

	#endregion

	#region inner

	private UIPanel rule;

	[SerializeField]
	private int ruleDepth = 30;

	#endregion

	#region frame

	protected override void OnShow( )
	{
		Refresh( );

		FriendSystem.onFriendListRefreshed += Refresh;
	}

	protected override void OnHide( )
	{
		FriendSystem.onFriendListRefreshed -= Refresh;
	}

	#endregion

	#region function

	private void Refresh( )
	{
		List<DotaProto.FriendInfo> ls = Singleton<FriendSystem>.instance.listFriendInfo;

		bool no_friend = (null == ls || 0 == ls.Count);

		noFriend.SetActive( no_friend );
		friends.SetActive( !no_friend );

		if (no_friend)
		{
			btn.localPosition = btnPos.localPosition;

			// The rule panel is built on the first empty refresh and kept; its depth comes from
			// the serialized ruleDepth.
			if (null == rule)
			{
				rule = CommonFunctions.CreateGO<UIPanel>( RulePrefab );
				CommonFunctions.ResetTransform( rule.transform , noFriend.transform );
				rule.depth = ruleDepth;
			}

			rule.gameObject.SetActive( true );
		}
	}


	#endregion
}
