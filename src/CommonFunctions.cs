using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using DotaProto;

/// <summary>
/// Helpers shared across the game: making views from prefabs, calling optional callbacks,
/// delays, giving awards and the common dialogs.
/// </summary>
public static class CommonFunctions
{
	/// <summary>
	/// What the rank-change dialog shows: the player passed (or who passed us) and both ranks.
	/// </summary>
	public class RankChangeInfo
	{
		public LadderRowInfo other;
		public bool rankUp;
		public int rankBefore;
		public int rankAfter;
	}

	/// <summary>
	/// A copy of a prefab (a GameObject or a component on one); for a component, the same
	/// component on the copy.
	/// </summary>
	public static T CreateGO<T>(T prefab) where T : UnityEngine.Object
	{
		return UnityEngine.Object.Instantiate(prefab) as T;
	}

	/// <summary>
	/// Puts child under parent at the parent's origin, unrotated, at unit scale.
	/// </summary>
	public static void ResetTransform(Transform child, Transform parent)
	{
		child.parent = parent;
		child.localPosition = Vector3.zero;
		child.localRotation = Quaternion.identity;
		child.localScale = Vector3.one;
	}

	public static void CallAction(Action action)
	{
		if (action != null) action();
	}

	public static void CallAction<T>(Action<T> action, T arg)
	{
		if (action != null) action(arg);
	}

	public static void CallAction<T1, T2>(Action<T1, T2> action, T1 arg1, T2 arg2)
	{
		if (action != null) action(arg1, arg2);
	}

	/// <summary>
	/// A coroutine that runs action after delay seconds of game time.
	/// </summary>
	public static IEnumerator DelayToInvokeDo(Action action, float delay)
	{
		yield return new WaitForSeconds(delay);
		CallAction(action);
	}

	/// <summary>
	/// Gives an award to the player: props are added to the stock, roles unlocked, random items
	/// drawn and item lists opened first. Returns the items actually given.
	/// </summary>
	public static List<BaseItem> DispatchAward(BaseItem item)
	{
		List<BaseItem> given = new List<BaseItem>();
		Dispatch(item, given);
		return given;
	}

	/// <summary>
	/// Null in, null out; otherwise every item is given in order.
	/// </summary>
	public static List<BaseItem> DispatchAward(IEnumerable<BaseItem> items)
	{
		if (items == null)
		{
			return null;
		}
		List<BaseItem> given = new List<BaseItem>();
		foreach (BaseItem item in items)
		{
			Dispatch(item, given);
		}
		return given;
	}

	static void Dispatch(BaseItem item, List<BaseItem> given)
	{
		if (item == null)
		{
			return;
		}
		if (ItemTypeTools.isRandom(item.type))
		{
			Dispatch(RandomItemMgr.Instance.getRandomItem(item.id), given);
		}
		else if (ItemTypeTools.isItemList(item.type))
		{
			ItemArray list = ItemListMgr.Instance.GetItemArray(item.id);
			if (list != null && list.itemArr != null)
			{
				foreach (BaseItem sub in list.itemArr)
				{
					Dispatch(sub, given);
				}
			}
		}
		else if (ItemTypeTools.isRoleData(item.type))
		{
			RoleManager.Instance.OnAvatarPurchased(RoleData.ID.Create(item.id));
			given.Add(item);
		}
		else if (ItemTypeTools.isProp(item.type))
		{
			PropManager.Instance.OnBuyProp(item.id, item.num);
			given.Add(item);
		}
		else
		{
			Debugger.LogError("award of unknown type: " + item);
		}
	}

	/// <summary>
	/// Opens the gem-shortage dialog for the missing gems; cb tells whether gems were bought.
	/// </summary>
	public static void HandleOnJewelLess(int lack, Action<bool> cb)
	{
		UIDlgMount.ShowDlg(UIDlgId.JewelLessDlg, Params.Factory.Create(new Tuple<int, Action<bool>>(lack, cb)));
	}

	/// <summary>
	/// Offers the gift packs of the end of training; cb(true) once the offer is closed, cb(false)
	/// when the gift packs are not loaded.
	/// </summary>
	public static void BuyDoubleGift(Action<bool> cb)
	{
		if (!GiftSystem.Instance.Enable)
		{
			CallAction(cb, false);
			return;
		}
		GiftSystem.Instance.ShowPackDlg(GameNode.EndNewTrain, CompileConfig.Instance.customChannel, () => CallAction(cb, true));
	}

	/// <summary>
	/// Drops comment entries (key starting with "//" or "#") from a key=value table.
	/// </summary>
	public static void FilterCommend(Dictionary<string, string> content)
	{
		foreach (string key in new List<string>(content.Keys))
		{
			string trimmed = key.Trim();
			if (trimmed.StartsWith("//") || trimmed.StartsWith("#"))
			{
				content.Remove(key);
			}
		}
	}

	/// <summary>
	/// Raises the rank-change dialog: other is the player just passed (rankUp) or who passed us.
	/// </summary>
	public static void OnRankChange(LadderRowInfo other, bool rankUp, int rankBefore, int rankAfter)
	{
		RankChangeInfo info = new RankChangeInfo();
		info.other = other;
		info.rankUp = rankUp;
		info.rankBefore = rankBefore;
		info.rankAfter = rankAfter;
		UIDlgMount.ShowDlg(UIDlgId.RankChange, Params.Factory.Create(info));
	}
}
