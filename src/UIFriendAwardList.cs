/*
 * Builds the scrolling list of friend award rows from FriendSystem's friend list. It rebuilds on
 * show and each time the refresh event fires, until the list is hidden. Each build turns friends
 * into row params, sorts them by progress, lays the rows out downward from the top of the clip
 * region and places the add-friend button after them. CreateItem reuses rows from the previous
 * build, and any rows left over are destroyed at the end.
 */
using UnityEngine;
using System.Collections.Generic;
using DotaProto;

public class UIFriendAwardList : UIDisplayBase
{
	[SerializeField]UIFriendAwardItem prefab;
	[SerializeField]Transform btnAddFriend;
	[SerializeField]UIScrollView scrollView;

	List<UIFriendAwardItem> itemList;
	
	protected override void OnShow ()
	{
		// Draws once on show and then listens for refreshes. OnHide removes the handler so a
		// hidden list is not rebuilt.
		Refresh ();
        FriendSystem.onFriendListRefreshed += Refresh;
	}

	protected override void OnHide ()
	{
        FriendSystem.onFriendListRefreshed -= Refresh;
	}

	protected override void Init ()
	{
         prefab.gameObject.SetActive(false);
	}

	void Refresh()
	{
		// ll keeps the previous rows, and itemList gets a new list, so reused rows move from ll
		// into it.
		var ll = itemList;
		List<FriendInfo> data = FriendSystem.instance.listFriendInfo;
		if(data != null && data.Count > 0)
		{
			itemList = new List<UIFriendAwardItem> ();
			Vector4 vec4 = scrollView.panel.baseClipRegion;
			// Starts half a row below the clip top. A center y of 0, a height of 400 and a row
			// height of 100 give 150.
			int offsetY = (int)(vec4.y + vec4.w / 2 - prefab.height / 2);

			List<UIFriendAwardItem.Param> labels = new List<UIFriendAwardItem.Param> ();
			for(int i = 0; i < data.Count; ++i)
			{
				labels.Add(TransforParam(data[i] , i));
			}
			labels.Sort ((param1, param2) => {
				// Sorts by progress ratio, highest first. A target of zero gives infinity or NaN
				// here. Equal ratios compare as 0, and NaN sorts after all other values.
				float f1 = (float)param1.cur / param1.target;
				float f2 = (float)param2.cur / param2.target;
				return f2.CompareTo (f1);
			});

			for(int i=0; i<data.Count; ++i)
			{
	            // The local player's own entry is skipped and takes up no row height.
	            if (labels[i].UserID == UserInfo.UserID)
	            {
	                continue;
	            }
				itemList.Add(CreateItem(ll , labels[i] , offsetY));
				offsetY -= prefab.height;
			}

			// If the rows end above the bottom of the clip region, the button goes right after
			// them. Otherwise it is placed at least 50 units below that bottom edge, and never above
			// the slot after the last row.
			int lastOffsetY = (int)(vec4.y - vec4.w / 2);
			if(offsetY > lastOffsetY)
			{
				btnAddFriend.localPosition = offsetY * Vector3.up;
			}
			else
			{
				btnAddFriend.localPosition = Mathf.Min (offsetY, lastOffsetY - 50) * Vector3.up;
			}
		}

		scrollView.RestrictWithinBounds (true);

		//表格复用
		if (ll == null || ll.Count == 0)
			return;
		// Destroys rows that were not reused. When data is empty nothing is rebuilt, so every old
		// row is destroyed and itemList is left empty.
		for (int i = 0; i < ll.Count; ++i)
			Destroy (ll [i].gameObject);
		ll.Clear ();
	}

	UIFriendAwardItem CreateItem(List<UIFriendAwardItem> cache ,UIFriendAwardItem.Param info , int offset)
	{
		UIFriendAwardItem item = null;
		// Takes rows from the end of the cache. New rows are parented under the scroll view.
		if (cache != null && cache.Count > 0) {
			item = cache [cache.Count - 1];
			cache.RemoveAt (cache.Count - 1);
		} else {
			item = CommonFunctions.CreateGO(prefab);
			CommonFunctions.ResetTransform(item.transform , scrollView.transform);
		}
		item.SetParam (info);
		item.transform.localPosition = Vector3.up * offset;
		item.gameObject.SetActive (true);
		return item;
	}

	UIFriendAwardItem.Param TransforParam(FriendInfo info , int index)
	{
		if(info == null)
		{
			Debugger.LogError("param error !!!");
			return null;
		}
		UIFriendAwardItem.Param p = new UIFriendAwardItem.Param ();
        p.UserID = info.BasicInfo.UserID;
		p.name = info.BasicInfo.AvatarName;
		RoleInfo role = RoleManager.Instance.GetRoleInfo (info.BasicInfo.Role);
		if(role == null)
		{
			Debugger.LogError("error role index : " + info.BasicInfo.Role);
		}
		else
		{
			p.icon = role.PicName;
		}

		FriendAwardInfo awardInfo = null;
		// The last tier counts runs since the last claim and shows coin, while earlier tiers count
		// by current mission ID and show jewel.
		int realIndex = GetAwardInfo (info.LastAwardMissionID, out awardInfo);
		if(realIndex == -1)
		{
			Debugger.LogError("error mission ID");
		}
		else
		{
			p.target = awardInfo.lev;
			if(realIndex == SysConfig.Instance.friendAwardList.Count-1)
			{
				p.cur = info.CurrentRunningTimes -  info.LastAwardRunningTimes;
				p.postfix = Localization.Get ("FriendSystem_Postfix2");
				p.jewel = false;
				p.num = awardInfo.award.num;
			}
			else
			{
				p.cur = info.CurrentMissionID;
				p.postfix = Localization.Get("FriendSystem_Postfix1");
				p.jewel = true;
				p.num = awardInfo.award.num;
			}
		}

		return p;
	}

	int GetAwardInfo(int lastMissionID , out FriendAwardInfo award)
	{
		award = null;
		var award_list = SysConfig.Instance.friendAwardList;
		if(award_list == null || award_list.Count == 0)
			return -1;

		int index = -1;
		for(int i = 0; i < award_list.Count; ++i)
		{
			// Picks the first tier whose lev is above lastMissionID, or the last tier if none is.
			// Levs 5, 10 and 20 with ID 10 give index 2, and an empty list returns -1.
			if(lastMissionID < award_list[i].lev)
			{
				index = i;
				award = award_list[i];
				break;
			}
		}

		if(index == -1)
		{
			index = award_list.Count - 1;
			award = award_list[index];
		}
		return index;
	}
}
