/*
 * Maps UI window ids to handlers that tear down a UI group and switch the home and current-player
 * states when that window is entered. OnWindowChange looks up the id and runs its handler, and ids
 * without an entry do nothing. The table is built once in the static constructor and is not
 * changed afterwards.
 */
using System;
using System.Collections.Generic;

public static class UIOnWindowChange_Dota
{
	static Dictionary<UIWindowId,Action<UIWindowId>> onChanges;

	static UIOnWindowChange_Dota()
	{
		// Keys are compared and hashed by their integer value through EnumCompare. Home, PrePlay
		// and StagePrePlay share the common handler. Opening is the only entry that removes the
		// Home group and switches to Running. GameOver, Pause and EnterMsgPanel leave the HomeMgr
		// state untouched.
		onChanges = new Dictionary<UIWindowId, Action<UIWindowId>> (new EnumCompare ())
		{
				{UIWindowId.Home,OnWindowChange_Common},
				{UIWindowId.PrePlay,OnWindowChange_Common},
				{UIWindowId.StagePrePlay,OnWindowChange_Common},
				{UIWindowId.UIDead,(UIWindowId WindowAutoYaw) => {	UIWindowMount.RemoveUIGroup(UIGroup.Running);	HomeMgr.Instance.SetState(HomeMgr.State.Home);CurPlayerData.Instance.SetState(CurPlayerData.State.Show);}},
				{UIWindowId.Login,(UIWindowId WindowAutoYaw) => {	UIWindowMount.RemoveUIGroup(UIGroup.Running);	HomeMgr.Instance.SetState(HomeMgr.State.Home);CurPlayerData.Instance.SetState(CurPlayerData.State.Hide);}},
				{UIWindowId.Opening,(UIWindowId WindowAutoYaw) => {	UIWindowMount.RemoveUIGroup(UIGroup.Home);	HomeMgr.Instance.SetState(HomeMgr.State.Running);CurPlayerData.Instance.SetState(CurPlayerData.State.Destroy);}},
				{UIWindowId.GameOver,(UIWindowId WindowAutoYaw) => {	UIWindowMount.RemoveUIGroup(UIGroup.Running);CurPlayerData.Instance.SetState(CurPlayerData.State.Hide);}},
				{UIWindowId.Pause,(UIWindowId WindowAutoYaw) => {	UIWindowMount.RemoveUIGroup(UIGroup.Running);CurPlayerData.Instance.SetState(CurPlayerData.State.Hide);}},
				{UIWindowId.EnterMsgPanel,(UIWindowId WindowAutoYaw) => {	UIWindowMount.RemoveUIGroup(UIGroup.Running);CurPlayerData.Instance.SetState(CurPlayerData.State.Hide);}},
		};
	}

	public static void OnWindowChange(UIWindowId window)
	{
		Action<UIWindowId> action;
		// A present key with a null handler is skipped as well.
		if (onChanges.TryGetValue (window, out action))
		{
			if(action != null)
			{
				action (window);
			}
		}
	}

	static void OnWindowChange_Common(UIWindowId window)
	{
		UIWindowMount.RemoveUIGroup(UIGroup.Running);	
		HomeMgr.Instance.SetState(HomeMgr.State.Home);
		CurPlayerData.Instance.SetState(CurPlayerData.State.Show);
	}

	class EnumCompare : IEqualityComparer<UIWindowId>
	{
		public bool Equals(UIWindowId x,UIWindowId y)
		{
			return x == y;
		}

		public int GetHashCode(UIWindowId obj)
		{
			return (int)obj;
		}
	}
}
