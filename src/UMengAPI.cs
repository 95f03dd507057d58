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

	/// <summary>
	/// A revive bought in a run, with its price.
	/// </summary>
	public static void Revive(BasePrice price)
	{
		Umeng.GA.GA.Event("Revive", price.priceType + ":" + price.val);
	}
}
