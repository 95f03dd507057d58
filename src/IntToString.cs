using System.Collections.Generic;

/// <summary>
/// Text of ints, each made once and reused, so labels updated every frame make no garbage.
/// </summary>
public static class IntToString
{
	static readonly Dictionary<int, string> cache = new Dictionary<int, string>();

	public static string Get(int value)
	{
		string s;
		if (!cache.TryGetValue(value, out s))
		{
			s = value.ToString();
			cache[value] = s;
		}
		return s;
	}
}
