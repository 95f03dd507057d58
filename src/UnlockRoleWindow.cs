/// <summary>
/// Shown after a stage in which roles were unlocked: their unlock tips one after another, each
/// closed tip bringing the next, then the next window of the stage end.
/// </summary>
public class UnlockRoleWindow : UIDisplayBase
{
	protected override void OnShow()
	{
		EventDispatchers.Regist(EventKeys.EventKey_CloseUnlockRoleTip, cb_closeUnlockRoleTip);
		ShowNext();
	}

	protected override void OnHide()
	{
		EventDispatchers.Remove(EventKeys.EventKey_CloseUnlockRoleTip, cb_closeUnlockRoleTip);
	}

	void cb_closeUnlockRoleTip(Events.IEvent e)
	{
		ShowNext();
	}

	void ShowNext()
	{
		if (UnLockRoleSystem.Instance.HasRoleBuffer())
		{
			UnLockRoleSystem.Instance.ShowUnlockTip();
		}
		else
		{
			EventDispatchers.Dispatch(EventKeys.EventKey_NextWindowNode, null);
		}
	}
}
