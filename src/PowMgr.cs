/// <summary>
/// The player's power, which props add to or fill up; kept in the player data.
/// </summary>
public class PowMgr
{
	const string Key_Pow = "Key_Pow";

	/// <summary>
	/// Power when full.
	/// </summary>
	public const int MaxPow = 10;

	static PowMgr s_instance;
	public static PowMgr Instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = new PowMgr();
			}
			return s_instance;
		}
	}

	public int curPow
	{
		get { return PlayerData.GetInt(Key_Pow, MaxPow); }
	}

	/// <summary>
	/// Adds pow, at most up to full.
	/// </summary>
	public void addPow(int pow)
	{
		if (pow > 0)
		{
			PlayerData.SetInt(Key_Pow, System.Math.Min(MaxPow, curPow + pow));
		}
	}

	public void setPowFull()
	{
		PlayerData.SetInt(Key_Pow, MaxPow);
	}
}
