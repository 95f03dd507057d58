using System.Collections;
using UnityEngine;

/// <summary>
/// The friend tab of the TopRun window: asks the server for the friend list each time the tab
/// shows, and for recommended players when a list needs them, redrawing the recommended list
/// when some come; its buttons open the add-friend and invitation dialogs.
/// </summary>
public class FriendContent : MonoBehaviour
{
	/// <summary>
	/// Set when the tab is opened by the friends guide; the guide tip shows once the list is in.
	/// </summary>
	public bool isGuideOpen;

	[SerializeField]
	UIRecoList recoList;

	void OnEnable()
	{
		StartCoroutine(RequestFriendList_Coroutine());
	}

	IEnumerator RequestFriendList_Coroutine()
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
		StartCoroutine(RequestRecoFriends_Coroutine());
	}

	IEnumerator RequestRecoFriends_Coroutine()
	{
		yield return StartCoroutine(FriendSystem.instance.RequestRecoFriends_Coroutine());
		if (FriendSystem.instance.listRecoList != null && FriendSystem.instance.listRecoList.Count > 0)
		{
			recoList.Refresh();
		}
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
