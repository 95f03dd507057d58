using System.Collections;
using UnityEngine;

/// <summary>
/// The friend tab of the TopRun window: asks the server for the friend list when shown, and for
/// recommended players when a list needs them; its buttons open the add-friend and invitation
/// dialogs.
/// </summary>
public class FriendContent : MonoBehaviour
{
	/// <summary>
	/// Set when the tab is opened by the friends guide; the guide tip shows once the list is in.
	/// </summary>
	public bool isGuideOpen;

	IEnumerator Start()
	{
		yield return StartCoroutine(FriendSystem.instance.RequestFriendList_Coroutine());
		if (isGuideOpen)
		{
			isGuideOpen = false;
			UIDlgMount.ShowDlg(UIDlgId.GuideTip_Friends, null);
		}
	}

	public void RequestFriends()
	{
		StartCoroutine(FriendSystem.instance.RequestRecoFriends_Coroutine());
	}

	public void handleOnAddFriend()
	{
		UIDlgMount.ShowDlg(UIDlgId.AddFriend, null);
	}

	public void handleOnInvitation()
	{
		UIDlgMount.ShowDlg(UIDlgId.FriendInvitation, null);
	}
}
