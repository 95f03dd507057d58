/*
 * Queues windows to show when a stage ends and opens them one at a time in a fixed priority order.
 * AddWindowNode ignores a repeated window id and re-sorts the queue by weight, so the unlock-role
 * window comes first and Result comes last. Each next-window-node event, or a direct call to
 * ShowNextWindow, removes the front entry and changes to that window.
 */
using System.Collections.Generic;

public class UIWindowNodeOnStageEnd
{
	public class WinNode
	{
		public UIWindowId id;
		public Params.Param param;

		internal WinNode(UIWindowId id, Params.Param param)
		{
			this.id = id;
			this.param = param;
		}
	}

	private List<UIWindowNodeOnStageEnd.WinNode> nodeList;

	/// <summary>
	/// Only ids listed here may be queued: Comp looks up both ids, so an unknown id throws once the
	/// list sorts with two or more nodes.
	/// </summary>
	private Dictionary<UIWindowId, int> wight;

	public UIWindowNodeOnStageEnd()
	{
		this.nodeList = new List<UIWindowNodeOnStageEnd.WinNode>();
		Dictionary<UIWindowId, int> dictionary = new Dictionary<UIWindowId, int>();
		dictionary.Add(UIWindowId.UnlockRoleWindow, 1);
		dictionary.Add(UIWindowId.MissionAwardWindow, 2);
		dictionary.Add(UIWindowId.TreasureWindow, 3);
		dictionary.Add(UIWindowId.NewRecord, 4);
		dictionary.Add(UIWindowId.Result, 5);
		this.wight = dictionary;
		EventDispatchers.Regist(EventKeys.EventKey_NextWindowNode, new Events.Listener(this.cb_showNextWindow));
	}

	public void AddWindowNode(UIWindowId win, Params.Param param = null)
	{
		UIWindowNodeOnStageEnd.WinNode winNode = this.nodeList.Find((UIWindowNodeOnStageEnd.WinNode obj) => obj.id == win);
		if (winNode != null)
		{
			return;
		}
		this.nodeList.Add(new UIWindowNodeOnStageEnd.WinNode(win, param));
		this.nodeList.Sort(new System.Comparison<UIWindowNodeOnStageEnd.WinNode>(this.Comp));
	}

	public void ShowNextWindow()
	{
		UIWindowNodeOnStageEnd.WinNode windowNode = this.GetWindowNode();
		// Expects at least one queued node, because GetWindowNode returns null when none is left.
		UIWindowMount.ChangeWindow(windowNode.id, windowNode.param);
	}

	private void cb_showNextWindow(Events.IEvent e)
	{
		this.ShowNextWindow();
	}

	private UIWindowNodeOnStageEnd.WinNode GetWindowNode()
	{
		if (this.nodeList.Count == 0)
		{
			return null;
		}
		UIWindowNodeOnStageEnd.WinNode result = this.nodeList[0];
		this.nodeList.RemoveAt(0);
		return result;
	}

	private int Comp(UIWindowNodeOnStageEnd.WinNode l, UIWindowNodeOnStageEnd.WinNode r)
	{
		return this.wight[l.id].CompareTo(this.wight[r.id]);
	}
}
