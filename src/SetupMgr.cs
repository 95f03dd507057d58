using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

/// <summary>
/// Loads the config tables at start. A table is the text asset Resources/&lt;common name&gt;/&lt;class
/// name&gt;.txt: one row a line, cells separated by tabs, read in the column order of the class's
/// reset; empty lines and lines starting with '#' (column headers) are skipped.
/// </summary>
public class SetupMgr
{
	public ConfigList configList = new ConfigList();

	/// <summary>
	/// Loads one table a frame, so start-up spreads the parsing over frames.
	/// </summary>
	public IEnumerator StartLoadingConfigList_Coroutine()
	{
		foreach (FieldInfo field in configList.TableFields())
		{
			if (!typeof(IConfig).IsAssignableFrom(field.FieldType))
			{
				Debugger.LogError("config class takes no rows: " + field.FieldType.Name);
				continue;
			}
			field.SetValue(configList, LoadConfig(field.FieldType));
			yield return null;
		}
	}

	/// <summary>
	/// Makes the config object, fills it from its table, then sends it OnEnable as a loaded asset
	/// gets, so it builds its lookups.
	/// </summary>
	public static object LoadConfig(Type type)
	{
		object config = Activator.CreateInstance(type);
		((IConfig)config).resetData(ReadTable(type.Name));
		CallMessage(config, "OnEnable");
		return config;
	}

	public static List<List<string>> ReadTable(string tableName)
	{
		List<List<string>> rows = new List<List<string>>();
		TextAsset asset = TextReadAndWrite.LoadFromResources(tableName);
		if (asset == null)
		{
			Debugger.LogError("config table missing: " + tableName);
			return rows;
		}
		foreach (string rawLine in asset.text.Split('\n'))
		{
			string line = rawLine.TrimEnd('\r');
			if (line.Trim().Length == 0 || line.StartsWith("#"))
			{
				continue;
			}
			rows.Add(new List<string>(line.Split('\t')));
		}
		return rows;
	}

	/// <summary>
	/// Fills a settings object from "field name, value" rows: numbers, flags (1/true), text and
	/// enum names as they are, int lists as "1,2,3", prices as "Jewel:10" (lists "Jewel:5;Jewel:10"),
	/// any other class as JSON.
	/// </summary>
	public static void FillFields(object target, List<List<string>> rows)
	{
		foreach (List<string> row in rows)
		{
			FieldInfo field = target.GetType().GetField(row[0], BindingFlags.Public | BindingFlags.Instance);
			if (field == null || row.Count < 2)
			{
				Debugger.LogError(target.GetType().Name + ": unknown row " + row[0]);
				continue;
			}
			field.SetValue(target, ParseValue(field.FieldType, row[1]));
		}
	}

	static object ParseValue(Type type, string text)
	{
		if (type == typeof(int)) return int.Parse(text, CultureInfo.InvariantCulture);
		if (type == typeof(float)) return float.Parse(text, CultureInfo.InvariantCulture);
		if (type == typeof(bool)) return text == "1" || text.Equals("true", StringComparison.OrdinalIgnoreCase);
		if (type == typeof(string)) return text;
		if (type.IsEnum) return Enum.Parse(type, text);
		if (type == typeof(int[]) || type == typeof(List<int>))
		{
			List<int> list = new List<int>();
			foreach (string cell in text.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
			{
				list.Add(int.Parse(cell.Trim(), CultureInfo.InvariantCulture));
			}
			return type == typeof(int[]) ? (object)list.ToArray() : list;
		}
		if (type == typeof(BasePrice)) return ParsePrice(text);
		if (type == typeof(BasePrice[]))
		{
			List<BasePrice> prices = new List<BasePrice>();
			foreach (string cell in text.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
			{
				prices.Add(ParsePrice(cell));
			}
			return prices.ToArray();
		}
		return LitJson.JsonMapper.ToObject(text, type);
	}

	static BasePrice ParsePrice(string text)
	{
		string[] parts = text.Split(':');
		return BasePrice.Create((PriceType)Enum.Parse(typeof(PriceType), parts[0].Trim()), int.Parse(parts[1].Trim(), CultureInfo.InvariantCulture));
	}

	static void CallMessage(object target, string message)
	{
		for (Type t = target.GetType(); t != null; t = t.BaseType)
		{
			MethodInfo method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			if (method != null)
			{
				method.Invoke(target, null);
				return;
			}
		}
	}
}
