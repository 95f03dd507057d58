// Stand-in for the Umeng share SDK (Social, Platform): calls are recorded and every share reports "not shared".
using System.Collections.Generic;

public enum Platform { WEIXIN_CIRCLE }

public static class Social
{
	/// <summary>Answers a share: the platform, a status code (200 is shared) and a message.</summary>
	public delegate void ShareDelegate(Platform platform, int stCode, string errorMsg);

	public const int NotShared = -1;
	/// <summary>One line per call: the call name and its arguments.</summary>
	public static readonly List<string> Recorded = new List<string>();

	public static void SetAppKey(string appKey) { Record("SetAppKey", appKey); }
	public static void SetTargetUrl(string url) { Record("SetTargetUrl", url); }
	public static void SetWechatAppIdAndSecret(string appId, string appSecret) { Record("SetWechatAppIdAndSecret", appId, appSecret); }

	public static void DirectShare(Platform platform, string text, string imagePath, ShareDelegate callback)
	{
		Record("DirectShare", platform, text, imagePath);
		if (callback != null) callback(platform, NotShared, "not shared");
	}

	static void Record(params object[] parts) { lock (Recorded) Recorded.Add(string.Join(" ", parts)); }
}
