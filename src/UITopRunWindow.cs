using System;

using UnityEngine;
using DataMemberType;

/// <summary>
/// Leaderboard window with three tabs; each tab's content is instantiated on first selection and
/// kept afterwards.
/// </summary>
public class UITopRunWindow : UIDisplayBase
{
	[Serializable]
	public class SubContent
	{
		public GameObject go;
		public Transform junct;
	}
	#region refer

	[SerializeField]
	private SubContent ladderContent;
	[SerializeField]
	private SubContent friendContent;
	[SerializeField]
	private SubContent arenaContent;

	[SerializeField]
	private UIToggle toggleRank;
	[SerializeField]
	private UIToggle toggleFriend;
	[SerializeField]
	private UIToggle toggleComp;

	/// <summary>
	/// The friend tab's red dot: shown while a friend has an award to take.
	/// </summary>
	[SerializeField]
	private GameObject friendNotify;

	#endregion

	#region inner

	private GameObject mLadder;
	private GameObject mFriend;
	private GameObject mArena;

	private bool isGuideOpen;

	private IBtnNotifyCheck friendAward = new NotifyFriendAward();

	#endregion

	#region frame

	//--------------------------
	protected override void OnShow()
	{
		// The friend list is asked for at once, so the friend tab's red dot is known before the tab
		// is opened.
		FriendSystem.onFriendListRefreshed += RefreshFriendNotify;
		RefreshFriendNotify();
		StartCoroutine(FriendSystem.instance.RequestFriendList_Coroutine());

		NewUIWindow window = GetComponent<NewUIWindow>();

		Params.Param param = window.mParam;

		if (param == null)
			return;

		// 0 opens the ranking tab, 1 the friend tab with the guide flag set, and any other value
		// the third tab.
		int param_int = param.GetInt();

		if (param_int == 0)
			toggleRank.value = true;
		else if (param_int == 1)
		{
			isGuideOpen = true;
			toggleFriend.value = true;
		}
		else
			toggleComp.value = true;
	}

	protected override void OnHide()
	{
		FriendSystem.onFriendListRefreshed -= RefreshFriendNotify;
	}

	void RefreshFriendNotify()
	{
		friendNotify.SetActive(friendAward.HasNotify());
	}

	#endregion

	#region function

	public void handleOnBack()
	{
		Destroy(gameObject);

		// The window is destroyed before switching to Home.
		UIWindowMount.ChangeWindow(UIWindowId.Home, null);
	}

	public void handleOnLadder( UIToggle t )
	{
		// Toggle callbacks also fire on deselection; the value check keeps a tab being switched
		// off from building its content.
		if( mLadder == null && t.value) {
			mLadder = Instantiate( ladderContent.go ) as GameObject;
			CommonFunctions.ResetTransform( mLadder.transform , ladderContent.junct );
		}
	}

	public void handleOnFriend( UIToggle t )
	{
		if( mFriend == null && t.value) {
			mFriend = Instantiate( friendContent.go ) as GameObject;
			CommonFunctions.ResetTransform( mFriend.transform , friendContent.junct );

			// The guide flag goes only to the first friend content created and is then cleared.
			if (isGuideOpen)
			{
				FriendContent friend = mFriend.GetComponent<FriendContent>();
				friend.isGuideOpen = isGuideOpen;
				isGuideOpen = false;
			}
		}
	}

	public void handleOnArena( UIToggle t )
	{
		if( mArena == null && t.value) {
			mArena = Instantiate( arenaContent.go ) as GameObject;
			CommonFunctions.ResetTransform( mArena.transform , arenaContent.junct );
		}
	}

	#endregion
}
