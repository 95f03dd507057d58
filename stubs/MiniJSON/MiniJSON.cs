// Stand-in for MiniJSON (Hashtable/ArrayList variant): JSON text to and from Hashtable, ArrayList, string, double, bool and null.
using System;
using System.Collections;
using System.Globalization;
using System.Text;

public static class MiniJSON
{
	/// <summary>Objects become Hashtable, arrays ArrayList, numbers double; text that is not JSON gives null.</summary>
	public static object jsonDecode(string json)
	{
		if (json == null) return null;
		try
		{
			int i = 0;
			object value = ParseValue(json, ref i);
			SkipSpace(json, ref i);
			return i == json.Length ? value : null;
		}
		catch (FormatException) { return null; }
		catch (IndexOutOfRangeException) { return null; }
	}

	public static string jsonEncode(object json)
	{
		StringBuilder sb = new StringBuilder();
		Write(sb, json);
		return sb.ToString();
	}

	public static string toJson(this Hashtable table) { return jsonEncode(table); }

	static void SkipSpace(string s, ref int i) { while (i < s.Length && char.IsWhiteSpace(s[i])) i++; }

	static object ParseValue(string s, ref int i)
	{
		SkipSpace(s, ref i);
		char c = s[i];
		if (c == '{')
		{
			Hashtable table = new Hashtable();
			i++;
			SkipSpace(s, ref i);
			if (s[i] == '}') { i++; return table; }
			while (true)
			{
				SkipSpace(s, ref i);
				if (s[i] != '"') throw new FormatException();
				string key = ParseString(s, ref i);
				SkipSpace(s, ref i);
				if (s[i++] != ':') throw new FormatException();
				table[key] = ParseValue(s, ref i);
				SkipSpace(s, ref i);
				c = s[i++];
				if (c == '}') return table;
				if (c != ',') throw new FormatException();
			}
		}
		if (c == '[')
		{
			ArrayList list = new ArrayList();
			i++;
			SkipSpace(s, ref i);
			if (s[i] == ']') { i++; return list; }
			while (true)
			{
				list.Add(ParseValue(s, ref i));
				SkipSpace(s, ref i);
				c = s[i++];
				if (c == ']') return list;
				if (c != ',') throw new FormatException();
			}
		}
		if (c == '"') return ParseString(s, ref i);
		if (Word(s, ref i, "true")) return true;
		if (Word(s, ref i, "false")) return false;
		if (Word(s, ref i, "null")) return null;
		int start = i;
		while (i < s.Length && "+-0123456789.eE".IndexOf(s[i]) >= 0) i++;
		return double.Parse(s.Substring(start, i - start), NumberStyles.Float, CultureInfo.InvariantCulture);
	}

	static bool Word(string s, ref int i, string word)
	{
		if (string.CompareOrdinal(s, i, word, 0, word.Length) != 0) return false;
		i += word.Length;
		return true;
	}

	static string ParseString(string s, ref int i)
	{
		StringBuilder sb = new StringBuilder();
		i++;
		while (true)
		{
			char c = s[i++];
			if (c == '"') return sb.ToString();
			if (c != '\\') { sb.Append(c); continue; }
			c = s[i++];
			switch (c)
			{
				case 'b': sb.Append('\b'); break;
				case 'f': sb.Append('\f'); break;
				case 'n': sb.Append('\n'); break;
				case 'r': sb.Append('\r'); break;
				case 't': sb.Append('\t'); break;
				case 'u': sb.Append((char)int.Parse(s.Substring(i, 4), NumberStyles.HexNumber)); i += 4; break;
				default: sb.Append(c); break;
			}
		}
	}

	static void Write(StringBuilder sb, object value)
	{
		if (value == null) sb.Append("null");
		else if (value is string || value is char) WriteString(sb, value.ToString());
		else if (value is bool) sb.Append((bool)value ? "true" : "false");
		else if (value is IDictionary)
		{
			sb.Append('{');
			bool first = true;
			foreach (DictionaryEntry e in (IDictionary)value)
			{
				if (!first) sb.Append(',');
				first = false;
				WriteString(sb, e.Key.ToString());
				sb.Append(':');
				Write(sb, e.Value);
			}
			sb.Append('}');
		}
		else if (value is IEnumerable)
		{
			sb.Append('[');
			bool first = true;
			foreach (object o in (IEnumerable)value)
			{
				if (!first) sb.Append(',');
				first = false;
				Write(sb, o);
			}
			sb.Append(']');
		}
		else if (value is IConvertible && !(value is Enum)) sb.Append(Convert.ToDouble(value, CultureInfo.InvariantCulture).ToString("R", CultureInfo.InvariantCulture));
		else WriteString(sb, value.ToString());
	}

	static void WriteString(StringBuilder sb, string s)
	{
		sb.Append('"');
		foreach (char c in s)
		{
			switch (c)
			{
				case '"': sb.Append("\\\""); break;
				case '\\': sb.Append("\\\\"); break;
				case '\n': sb.Append("\\n"); break;
				case '\r': sb.Append("\\r"); break;
				case '\t': sb.Append("\\t"); break;
				default:
					if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
					else sb.Append(c);
					break;
			}
		}
		sb.Append('"');
	}
}
