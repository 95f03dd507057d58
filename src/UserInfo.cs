using System;

/// <summary>
/// The player's identity and best endless score, read from player data at start and written back
/// on each change.
/// </summary>
public class UserInfo
{
	const string Key_UserID = "UserInfo_UserID";
	const string Key_SocialID = "UserInfo_SocialID";
	const string Key_AvatarName = "UserInfo_AvatarName";
	const string Key_AvatarHead = "UserInfo_AvatarHead";
	const string Key_InstallChannel = "UserInfo_InstallChannel";
	const string Key_TimesOfChangingName = "UserInfo_TimesOfChangingName";
	const string Key_EndlessScore = "UserInfo_EndlessScore";
	const string Key_EndlessScoreRole = "UserInfo_EndlessScoreRole";
	const string Key_RunningTimes = "UserInfo_RunningTimes";

	/// <summary>
	/// Head sprite of a new player: the first of the twelve head choices.
	/// </summary>
	public const string DefaultAvatarHead = "head_1";

	static readonly string[] namePrefix = { "Swift", "Brave", "Lucky", "Happy", "Little", "Wild", "Merry", "Sunny" };
	static readonly string[] nameSuffix = { "Runner", "Rider", "Fox", "Tiger", "Star", "Wind", "Hero", "Cloud" };
	static Random random = new Random();

	public static string UserID { get; private set; }
	public static string SocialID { get; private set; }
	public static string AvatarName { get; private set; }
	public static string AvatarHead { get; private set; }
	public static string InstallChannel { get; private set; }
	public static int TimesOfChangingName { get; private set; }
	public static int EndlessScore { get; private set; }
	public static int EndlessScoreRole { get; private set; }

	/// <summary>
	/// Runs played since the last upload to the server.
	/// </summary>
	public static int IncreasedRunningTimes { get { return PlayerData.GetInt(Key_RunningTimes, 0); } }

	/// <summary>
	/// True once the best endless score has been raised in this run of the program.
	/// </summary>
	public static bool? BeatHighScoreEver = false;

	/// <summary>
	/// The server's last endless-score reply (null until one comes).
	/// </summary>
	static DotaProto.EndlessScore lastEndlessScore;

	/// <summary>
	/// Reads every value; a first start makes the ids and a random name and saves them.
	/// </summary>
	public static void ReadPlayerData()
	{
		UserID = PlayerData.GetString(Key_UserID, string.Empty);
		if (string.IsNullOrEmpty(UserID))
		{
			UserID = Guid.NewGuid().ToString("N");
			PlayerData.SetString(Key_UserID, UserID);
		}
		SocialID = PlayerData.GetString(Key_SocialID, string.Empty);
		if (string.IsNullOrEmpty(SocialID))
		{
			SocialID = random.Next(10000000, 100000000).ToString();
			PlayerData.SetString(Key_SocialID, SocialID);
		}
		AvatarName = PlayerData.GetString(Key_AvatarName, string.Empty);
		if (string.IsNullOrEmpty(AvatarName))
		{
			AvatarName = RandomAvatarName();
			PlayerData.SetString(Key_AvatarName, AvatarName);
		}
		InstallChannel = PlayerData.GetString(Key_InstallChannel, string.Empty);
		if (string.IsNullOrEmpty(InstallChannel))
		{
			InstallChannel = AndroidUtil.Instance.getInstallChannel();
			PlayerData.SetString(Key_InstallChannel, InstallChannel);
		}
		AvatarHead = PlayerData.GetString(Key_AvatarHead, DefaultAvatarHead);
		TimesOfChangingName = PlayerData.GetInt(Key_TimesOfChangingName, 0);
		EndlessScore = PlayerData.GetInt(Key_EndlessScore, 0);
		EndlessScoreRole = PlayerData.GetInt(Key_EndlessScoreRole, 0);
	}

	public static string RandomAvatarName()
	{
		return namePrefix[random.Next(namePrefix.Length)] + nameSuffix[random.Next(nameSuffix.Length)] + random.Next(100, 1000);
	}

	public static void SetAvatarHead(string head)
	{
		AvatarHead = head;
		PlayerData.SetString(Key_AvatarHead, head);
	}

	/// <summary>
	/// The player's new name, once the server has taken it; each change is counted.
	/// </summary>
	public static void ChangeAvatarName(string name)
	{
		AvatarName = name;
		TimesOfChangingName++;
		PlayerData.SetString(Key_AvatarName, name);
		PlayerData.SetInt(Key_TimesOfChangingName, TimesOfChangingName);
	}

	public static void SetEndlessScore(int score)
	{
		if (score > EndlessScore)
		{
			BeatHighScoreEver = true;
		}
		EndlessScore = score;
		PlayerData.SetInt(Key_EndlessScore, score);
	}

	public static void SetEndlessScoreRole(int role)
	{
		EndlessScoreRole = role;
		PlayerData.SetInt(Key_EndlessScoreRole, role);
	}

	public static void SetLastEndlessScore(DotaProto.EndlessScore score)
	{
		lastEndlessScore = score;
	}

	public static void AddRunningTimes()
	{
		PlayerData.SetInt(Key_RunningTimes, IncreasedRunningTimes + 1);
	}

	public static void ClearRunningTimes()
	{
		PlayerData.SetInt(Key_RunningTimes, 0);
	}
}
