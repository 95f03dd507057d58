/// <summary>
/// The player's gems, kept in PlayerData.
/// </summary>
public class JewelMgr
{
	static JewelMgr s_instance;
	const string Key_Jewel = "Jewel";

	public static JewelMgr Instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = new JewelMgr();
			}
			return s_instance;
		}
	}

	public int jewel
	{
		get { return PlayerData.GetInt(Key_Jewel, 0); }
	}

	/// <summary>
	/// Takes num gems; false, taking nothing, when fewer are held.
	/// </summary>
	public bool SpendJewel(int num)
	{
		int have = jewel;
		if (num < 0 || have < num)
		{
			return false;
		}
		PlayerData.SetInt(Key_Jewel, have - num);
		return true;
	}

	/// <summary>
	/// Gives num gems (nothing for num below 1).
	/// </summary>
	public void AddJewel(int num)
	{
		if (num > 0)
		{
			PlayerData.SetInt(Key_Jewel, jewel + num);
		}
	}
}
