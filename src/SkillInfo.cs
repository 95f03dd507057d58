using System;
using System.Globalization;
using System.Collections.Generic;

/// <summary>
/// One level of a role skill from the skill table (Resources/Dalvivo/ConfigSkill.txt). Columns
/// in order: role, skill index, level, name, value, description, icon, price of the next level
/// ("Gold:500"; empty at the top level).
/// </summary>
public class SkillInfo
{
	public int roleIndex;
	public int index;
	public int level;
	public string name;
	public float Value;
	public string propertyDesc;
	public string dialogIcon;

	/// <summary>
	/// What raising the skill from this level costs; empty at the top level.
	/// </summary>
	public BasePrice[] upgradeCost;

	/// <summary>
	/// The value as the skill window shows it, in percent.
	/// </summary>
	public string propertyValue
	{
		get { return Value.ToString(CultureInfo.InvariantCulture); }
	}

	public static SkillInfo Parse(List<string> row)
	{
		SkillInfo info = new SkillInfo();
		info.roleIndex = int.Parse(row[0], CultureInfo.InvariantCulture);
		info.index = int.Parse(row[1], CultureInfo.InvariantCulture);
		info.level = int.Parse(row[2], CultureInfo.InvariantCulture);
		info.name = row[3];
		info.Value = float.Parse(row[4], CultureInfo.InvariantCulture);
		info.propertyDesc = row[5];
		info.dialogIcon = row[6];
		string cost = row.Count > 7 ? row[7].Trim() : string.Empty;
		if (cost.Length == 0)
		{
			info.upgradeCost = new BasePrice[0];
		}
		else
		{
			string[] parts = cost.Split(':');
			info.upgradeCost = new BasePrice[] { BasePrice.Create((PriceType)Enum.Parse(typeof(PriceType), parts[0]), int.Parse(parts[1], CultureInfo.InvariantCulture)) };
		}
		return info;
	}

	public int GetMaxLevel()
	{
		return SkillManager.Instance.GetMaxLevel(index);
	}

	public bool IsSkillAtMaxLevel()
	{
		return level >= GetMaxLevel();
	}

	/// <summary>
	/// What kind of bonus or role skill this is; the skill table does not give one (None).
	/// </summary>
	public enum Type
	{
		None,
		NumStart,
		AddHPQuality_Num,
		Dalvivo_BlackHole,
		Dalvivo_HeadFlying,
	}

	public Type type;
}
