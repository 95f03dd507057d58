using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// One row of the prop table (Resources/&lt;common name&gt;/PropInfo.txt): index, what the prop
/// does (PropType) and with what value, which stock it goes to when bought (UseType), and how it
/// is shown.
/// </summary>
public class PropInfo
{
	public int PropIndex;
	public Prop.Type PropType;
	public UseType UseType;
	public float PropValue;
	public string PropName;
	public string PropDesc;
	public string PropIconName;
	public string PropModelName;

	/// <summary>
	/// Columns: PropIndex, PropType, UseType, PropValue, PropName, PropDesc, PropIconName,
	/// PropModelName (types by name). Null, with an error logged, for a row that does not parse.
	/// </summary>
	public static PropInfo Parse(List<string> row)
	{
		PropInfo info = new PropInfo();
		try
		{
			info.PropIndex = int.Parse(row[0], CultureInfo.InvariantCulture);
			info.PropType = (Prop.Type)Enum.Parse(typeof(Prop.Type), row[1].Trim());
			info.UseType = (UseType)Enum.Parse(typeof(UseType), row[2].Trim());
			info.PropValue = float.Parse(row[3], CultureInfo.InvariantCulture);
			info.PropName = row[4];
			info.PropDesc = row[5];
			info.PropIconName = row[6];
			info.PropModelName = row[7];
		}
		catch (Exception e)
		{
			Debugger.LogError("prop table: bad row " + string.Join("\t", row.ToArray()) + " : " + e.Message);
			return null;
		}
		return info;
	}
}
