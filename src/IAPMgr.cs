using System;

/// <summary>
/// In-app purchases paid with money: the items come from ConfigIAP, the payment goes to the
/// billing SDK through PayUtil, whose answer alone says whether it was paid.
/// </summary>
public class IAPMgr
{
	static IAPMgr s_instance;

	public static IAPMgr instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = new IAPMgr();
			}
			return s_instance;
		}
	}

	private ConfigIAP config = (ConfigIAP)SetupMgr.LoadConfig(typeof(ConfigIAP));

	/// <summary>
	/// Null, with an error logged, for an unknown item.
	/// </summary>
	public ConfigIAP.Item getItem(int id)
	{
		ConfigIAP.Item item;
		if (!config.items.TryGetValue(id, out item))
		{
			Debugger.LogError("unknown iap item : " + id);
		}
		return item;
	}

	/// <summary>
	/// Orders the item from billing; cb(true) only when billing reports it paid.
	/// </summary>
	public void Buy(int id, Action<bool> cb)
	{
		ConfigIAP.Item item = getItem(id);
		if (item == null)
		{
			CommonFunctions.CallAction(cb, false);
			return;
		}
		PayUtil.Instance.Order(item.payCode, cb);
	}
}
