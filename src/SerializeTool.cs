/*
 * Turns dictionaries, lists, arrays and other sequences into delimited strings and parses some of
 * them back. Every builder writes into one shared StringBuilder, resetting it first and copying it
 * out with ToString. Each builder puts a separator after every element, the last included. The
 * parsers split with RemoveEmptyEntries, which is what drops that trailing separator.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class SerializeTool 
{
	private static StringBuilder _text = new StringBuilder(1024);
	private static string[] splitStr1 = new string[] { "|+|" };
	private static string[] splitStr2 = new string[] { "|-|" };
	public static string DictToString<TKey, TValue>(Dictionary<TKey, TValue> dict, string sp1 = null, string sp2 = null)
	{
		string _sp1, _sp2;
		// Custom separators are used only when both are non-empty; otherwise both defaults apply,
		// so {1:2, 3:4} becomes "1|+|2|-|3|+|4|-|".
		if (string.IsNullOrEmpty(sp1) || string.IsNullOrEmpty(sp2))
		{
			_sp1 = splitStr1[0];
			_sp2 = splitStr2[0];
		}else{
			_sp1 = sp1;
			_sp2 = sp2;
		}
		// A null dictionary gives null and an empty one gives an empty string, which ParseToDict
		// then reads back as null rather than an empty dictionary.
		if (dict == null )
		{
			return null;
		}
		if(dict.Count == 0)
		{
			return string.Empty;
		}
		_text.Length = 0;
		foreach(var k in dict)
		{
			_text.Append(k.Key);
			_text.Append(_sp1);
			_text.Append(k.Value);
			_text.Append(_sp2);
		}
		return _text.ToString();
	}

	public static Dictionary<string,string> ParseToDict_s_s(string str, string sp1 = null, string sp2 = null)
	{
		if (string.IsNullOrEmpty(sp1) || string.IsNullOrEmpty(sp2))
		{
			return ParseToDict<string, string>(str, _parse_str, _parse_str, splitStr1, splitStr2);
		}
		return ParseToDict<string, string>(str, _parse_str, _parse_str, new string[] { sp1 }, new string[] { sp2 });
	}

	public static Dictionary<int,int> ParseToDict_i_i(string str, string sp1 = null, string sp2 = null)
	{
		if (string.IsNullOrEmpty(sp1) || string.IsNullOrEmpty(sp2))
		{
			return ParseToDict<int, int>(str,  _parse_int, _parse_int, splitStr1, splitStr2);
		}
		return ParseToDict<int, int>(str,  _parse_int, _parse_int, new string[] { sp1 }, new string[] { sp2 });
	}

	private static Dictionary<TKey,TValue> ParseToDict<TKey,TValue>(string str, Func<string , TKey> keyParse , Func<string,TValue> valParse , string[] sp1, string[] sp2)
	{
		if (string.IsNullOrEmpty(str))
		{
			return null;
		}
		string[] arr = str.Split(sp2, StringSplitOptions.RemoveEmptyEntries);

		bool valid = arr != null && arr.Length > 0;

		if (!valid)
		{
			return null;
		}

		Dictionary<TKey, TValue> mReval = new Dictionary<TKey, TValue>();
		for(int i = 0; i < arr.Length; i++)
		{
			string[] arr2 =  arr[i].Split(sp1, StringSplitOptions.RemoveEmptyEntries);
			// Pairs that do not split into exactly two parts are skipped, so a pair with an empty
			// value, such as "k|+|", is dropped.
			valid = arr2 !=null && arr2.Length == 2;
			if (!valid)
			{
				continue;
			}
			TKey key = keyParse(arr2[0]);
			TValue val = valParse(arr2[1]);
			// Add throws on a key that appears twice, and _parse_int's int.Parse throws on text
			// that is not an integer.
			mReval.Add(key, val);
		}

		return mReval;
	}

	public static string ListToString<T>(List<T> list, string split = null)
	{
		if (list == null || list.Count == 0)
		{
			return string.Empty;
		}

		_text.Length = 0;
        string _sp = !string.IsNullOrEmpty(split) ? split : splitStr1[0];

		for (int i = 0; i < list.Count; i++)
		{
			_text.Append(list[i].ToString());
			_text.Append(_sp);
		}
		return _text.ToString();
	}

    public static string ListToString<T>(T[] list, int count = 0, string split = null)
    {
        if (list == null || list.Length == 0)
        {
            return string.Empty;
        }
        
        _text.Length = 0;
        string _sp = !string.IsNullOrEmpty(split) ? split : splitStr1[0];
        // A count of 0 means the whole array; otherwise at most count items are written, so count
        // 2 on five items writes the first two.
        int maxCount = count != 0 ? Mathf.Min(count, list.Length) : list.Length;
        for (int i = 0; i < maxCount ; i++)
        {
            _text.Append(list[i].ToString());
            _text.Append(_sp);
        }
        return _text.ToString();
    }

    /// <summary>
    /// The default split here is a comma while the ListToString methods default to "|+|", so pass
    /// the separator explicitly to read their output back; "1,,2" parses to two items.
    /// </summary>
    public static T[] ParseToArr<T>(Func<string, T> parse , string str, string split = ",")
    {
        if (string.IsNullOrEmpty(str))
        {
            return null;
        }

        string[] arr = str.Split(new string[]{split}, StringSplitOptions.RemoveEmptyEntries);
        
        if (arr == null || arr.Length == 0)
        {
            return null;
        }

        T[] ret = new T[arr.Length];
        for(int index = 0; index < ret.Length; index++)
        {
            ret[index] = parse(arr[index]);
        }

        return ret;
    }

    public static string CollectionToString<T>(IEnumerable<T> collection, string split = ",")
    {
        if (collection == null )
        {
            return string.Empty;
        }
        // A null or empty split falls back to "|+|", not to the comma default.
        string _sp = !string.IsNullOrEmpty(split) ? split : splitStr1[0];
        _text.Length = 0;
        foreach(var t in collection)
        {
            _text.Append(t.ToString());
            _text.Append(_sp);
        }

        string renval = _text.ToString();
        _text.Length = 0;
        return renval;
    }

    private static int _parse_int(string str)
	{
		return int.Parse(str);
	}

	private static string _parse_str(string str)
	{
		return str;
	}
}
