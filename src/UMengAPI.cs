/// <summary>
/// The game's analytics events, sent through the Umeng SDK.
/// </summary>
public static class UMengAPI
{
	public static void Pack_success(string packName)
	{
		Umeng.GA.GA.Event("Pack_success", packName);
	}

	/// <summary>
	/// A bonus given to the player: the item, how many and where it came from.
	/// </summary>
	public static void BounsGold(int propIndex, int num, Umeng.GA.BonusSource source)
	{
		Umeng.GA.GA.Event("Bonus", propIndex + "," + num + "," + source);
	}
}
