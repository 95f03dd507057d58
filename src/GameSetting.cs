/// <summary>
/// The player's sound switches, kept in player data (both on by default).
/// </summary>
public class GameSetting
{
	public const string Key_BackOn = "GameSetting_BackOn";
	public const string Key_EffOn = "GameSetting_EffOn";

	static GameSetting s_instance;
	public static GameSetting Instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = new GameSetting();
			}
			return s_instance;
		}
	}

	/// <summary>
	/// Background music on.
	/// </summary>
	public bool isBackOn
	{
		get { return PlayerData.GetBool(Key_BackOn, true); }
		set { PlayerData.SetBool(Key_BackOn, value); }
	}

	/// <summary>
	/// Sound effects on.
	/// </summary>
	public bool isEffOn
	{
		get { return PlayerData.GetBool(Key_EffOn, true); }
		set { PlayerData.SetBool(Key_EffOn, value); }
	}
}
