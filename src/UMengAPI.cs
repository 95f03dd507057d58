/// <summary>
/// The game's analytics events, sent through the Umeng SDK.
/// </summary>
public static class UMengAPI
{
	public static void Pack_success(string packName)
	{
		Umeng.GA.GA.Event("Pack_success", packName);
	}

	public static void RoleSkillLevUp(string skillName, int level)
	{
		Umeng.GA.GA.Event("RoleSkillLevUp", skillName + "_" + level);
	}

	public static void IAP_Lottery_Show()
	{
		Umeng.GA.GA.Event("IAP_Lottery_Show");
	}

	public static void IAP_Lottery_Success(int purchaseIndex)
	{
		Umeng.GA.GA.Event("IAP_Lottery_Success", purchaseIndex.ToString());
	}

	public static void Revive_LessJewel_Show()
	{
		Umeng.GA.GA.Event("Revive_LessJewel_Show");
	}

	public static void Revive_LessJewel_Ok()
	{
		Umeng.GA.GA.Event("Revive_LessJewel_Ok");
	}

	/// <summary>
	/// The revive price at the time and the gems that were missing.
	/// </summary>
	public static void Revive_LessJewel_OK_Success(BasePrice price, int needNum)
	{
		Umeng.GA.GA.Event("Revive_LessJewel_OK_Success", (price == null ? 0 : price.val) + "," + needNum);
	}

	public static void Revive(BasePrice price)
	{
		Umeng.GA.GA.Event("Revive", price == null ? "0" : price.val.ToString());
	}
}
