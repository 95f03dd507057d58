/*
 * Shows the daily sign-in button only when the plugin flag is on. It opens the DailyLogin dialog
 * when a check finds a sign-in due, or on click. When that dialog closes on day one of a streak,
 * it shows a role tip if the first role award's avatar uid is 0.
 */
using UnityEngine;
using System;

public class UISignTrigger : UIDisplayBase
{
	private void Awake()
	{
		this.gameObject.SetActive( PluginActive.Instance.dailySigin);
	}

	[SerializeField]
	private UIButton btn;

	private ISubUIRegist signRoleTip = new SignRoleTipListener();

	protected override void OnShow ()
	{
		DailySignInSystem.Instance.OnNotifySignIn +=  handleOnNotify;
		signRoleTip.Regist();
		// The check only starts while no guide is running, that is, while the guide id is 0.
		if(GuideMgr.Instance.curGuideId == 0)
			DailySignInSystem.Instance.CheckSign();
	}

	protected override void OnHide ()
	{
		DailySignInSystem.Instance.OnNotifySignIn -=  handleOnNotify;
		signRoleTip.Remove();
	}

	void handleOnNotify(bool canSign)
	{

		if(canSign)
		{
			UIDlgMount.ShowDlg(UIDlgId.DailyLogin,Params.Factory.Create(canSign));
		}

	}

	public void handleOnClick()
	{
		UIDlgMount.ShowDlg(UIDlgId.DailyLogin,Params.Factory.Create(false));
	}


}

class SignRoleTipListener : ISubUIRegist
{
	public void Regist ()
	{
		EventDispatchers.Regist(EventKeys.EventKey_DailySignClose,new Events.Listener(Handle));
	}

	public void Remove ()
	{
		EventDispatchers.Remove(EventKeys.EventKey_DailySignClose,new Events.Listener(Handle));
	}

	private void Handle (Events.IEvent e)
	{
		try
		{
			if(DailySignInSystem.Instance.GetContinueDays() != 1)
			{
				return ;
			}
			var list = DailySignInSystem.Instance.AwardList();
			if(list == null)
			{
				throw new Exception("签到奖励为null");
			}
			for(int i=0;i<list.Count;i++)
			{
				BaseItem baseItem = list[i].item;
				if(ItemTypeTools.isRoleData(baseItem.type))
				{
					if(RoleManager.Instance.GetAvatarUidByIndex(baseItem.id) == 0)
					{
						UIDlgMount.ShowDlg(UIDlgId.SignRoleTip,null);
					}
					// Only the first role-type award in the list is checked.
					break;
				}
			}
		}catch(Exception e1)
		{
			// Any exception, including the null-list one above, is only logged.
			Debugger.LogError(e1.Message);
		}
	}
}
