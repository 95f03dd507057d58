/// <summary>
/// The player's coins, kept in PlayerData.
/// </summary>
public class GoldMgr
{
	static GoldMgr s_instance;
	const string Key_Coin = "GoldCoin";

	public static GoldMgr Instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = new GoldMgr();
			}
			return s_instance;
		}
	}

	public int coin
	{
		get { return PlayerData.GetInt(Key_Coin, 0); }
	}

	/// <summary>
	/// Takes num coins; false, taking nothing, when fewer are held.
	/// </summary>
	public bool SpendCoins(int num)
	{
		int have = coin;
		if (num < 0 || have < num)
		{
			return false;
		}
		PlayerData.SetInt(Key_Coin, have - num);
		return true;
	}

	/// <summary>
	/// Gives num coins (nothing for num below 1).
	/// </summary>
	public void AddCoins(int num)
	{
		if (num > 0)
		{
			PlayerData.SetInt(Key_Coin, coin + num);
		}
	}
}
