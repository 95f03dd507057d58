// Stand-in for NGUI: Localization reads key=value text from Resources; ByteReader parses it; RealTime is unscaled time.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Strings from the text asset "Localization" (Resources/Localization.txt, lines of key=value); a language
/// set by name adds the entries of the text asset of that name over them. A missing key returns the key.
/// </summary>
public static class Localization
{
	static Dictionary<string, string> mDict;
	static string mLanguage;

	public static string language { get { return mLanguage; } set { mLanguage = value; mDict = null; } }

	public static string Get(string key)
	{
		if (mDict == null)
		{
			mDict = Read("Localization") ?? new Dictionary<string, string>();
			Dictionary<string, string> lang = string.IsNullOrEmpty(mLanguage) ? null : Read(mLanguage);
			if (lang != null) foreach (KeyValuePair<string, string> kv in lang) mDict[kv.Key] = kv.Value;
		}
		string val;
		return key != null && mDict.TryGetValue(key, out val) ? val : key;
	}

	static Dictionary<string, string> Read(string asset)
	{
		TextAsset text = Resources.Load<TextAsset>(asset);
		return text != null ? new ByteReader(text).ReadDictionary() : null;
	}
}

public class ByteReader
{
	string mText;

	public ByteReader(byte[] bytes) { mText = bytes == null ? "" : Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF'); }
	public ByteReader(TextAsset asset) : this(asset != null ? asset.bytes : null) { }

	/// <summary>
	/// Lines of key=value (split at the first '='; both sides trimmed; "\n" in a value becomes a line break).
	/// Blank lines, lines starting with "//" and lines without a key are skipped; a later key wins.
	/// </summary>
	public Dictionary<string, string> ReadDictionary()
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		foreach (string raw in mText.Split('\n'))
		{
			string line = raw.Trim();
			int eq = line.IndexOf('=');
			if (line.StartsWith("//") || eq <= 0) continue;
			string key = line.Substring(0, eq).Trim();
			if (key.Length > 0) dict[key] = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
		}
		return dict;
	}
}

/// <summary>Time that ignores Time.timeScale.</summary>
public class RealTime : MonoBehaviour
{
	static int mFrame = -1;
	static float mLast;
	static float mDelta;

	public static float time { get { return Time.realtimeSinceStartup; } }

	/// <summary>Real seconds per frame, from Time.realtimeSinceStartup between frames.</summary>
	public static float deltaTime
	{
		get
		{
			int frame = Time.frameCount;
			if (frame != mFrame)
			{
				float now = Time.realtimeSinceStartup;
				mDelta = mFrame < 0 || frame < mFrame ? 0f : (now - mLast) / (frame - mFrame);
				mLast = now;
				mFrame = frame;
			}
			return mDelta;
		}
	}
}
