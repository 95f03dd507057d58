using System.Collections.Generic;

/// <summary>
/// The role skills: their levels from the skill table and the level each owned role has raised
/// them to, kept in the player data (1 until the first upgrade).
/// </summary>
public class SkillManager
{
	const string TableName = "ConfigSkill";
	const string Key_SkillLevel = "RoleSkill_";

	static SkillManager s_instance;
	public static SkillManager Instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = new SkillManager();
			}
			return s_instance;
		}
	}

	readonly Dictionary<int, List<SkillInfo>> skills = new Dictionary<int, List<SkillInfo>>();
	readonly Dictionary<int, List<int>> roleSkills = new Dictionary<int, List<int>>();

	SkillManager()
	{
		foreach (List<string> row in SetupMgr.ReadTable(TableName))
		{
			SkillInfo info = SkillInfo.Parse(row);
			List<SkillInfo> levels;
			if (!skills.TryGetValue(info.index, out levels))
			{
				skills[info.index] = levels = new List<SkillInfo>();
				List<int> list;
				if (!roleSkills.TryGetValue(info.roleIndex, out list))
				{
					roleSkills[info.roleIndex] = list = new List<int>();
				}
				list.Add(info.index);
			}
			levels.Add(info);
		}
	}

	/// <summary>
	/// The role's skills in table order; empty for a role without skills.
	/// </summary>
	public int[] GetRoleSkillIndexes(int roleIndex)
	{
		List<int> list;
		return roleSkills.TryGetValue(roleIndex, out list) ? list.ToArray() : new int[0];
	}

	/// <summary>
	/// Null for an unknown skill or level.
	/// </summary>
	public SkillInfo GetSkillInfo(int skillIndex, int level)
	{
		List<SkillInfo> levels;
		if (!skills.TryGetValue(skillIndex, out levels))
		{
			return null;
		}
		return levels.Find(s => s.level == level);
	}

	public int GetMaxLevel(int skillIndex)
	{
		int max = 0;
		List<SkillInfo> levels;
		if (skills.TryGetValue(skillIndex, out levels))
		{
			foreach (SkillInfo s in levels)
			{
				max = s.level > max ? s.level : max;
			}
		}
		return max;
	}

	public int GetRoleSkillLevel(uint roleUid, int skillIndex)
	{
		return PlayerData.GetInt(Key(roleUid, skillIndex), 1);
	}

	/// <summary>
	/// Raises the role's skill one level and saves it, up to the skill's top level.
	/// </summary>
	public void OnRoleSkillLevelUp(uint roleUid, int skillIndex)
	{
		int level = GetRoleSkillLevel(roleUid, skillIndex);
		if (level < GetMaxLevel(skillIndex))
		{
			PlayerData.SetInt(Key(roleUid, skillIndex), level + 1);
		}
	}

	static string Key(uint roleUid, int skillIndex)
	{
		return Key_SkillLevel + (roleUid & 0xFFFF) + "_" + skillIndex;
	}

	/// <summary>
	/// The current role's skill values added up by skill type (0 for a type it has none of).
	/// </summary>
	public Dictionary<SkillInfo.Type, int> dictSkillSynthesis
	{
		get
		{
			Dictionary<SkillInfo.Type, int> dict = new Dictionary<SkillInfo.Type, int>();
			foreach (SkillInfo.Type t in System.Enum.GetValues(typeof(SkillInfo.Type)))
			{
				dict[t] = 0;
			}
			RoleData data = CurPlayerData.Instance.avatarData;
			if (data != null)
			{
				foreach (int skill in GetRoleSkillIndexes(data.roleInfo.roleIndex))
				{
					SkillInfo info = GetSkillInfo(skill, GetRoleSkillLevel(RoleManager.ToUid(data.roleInfo.roleIndex), skill));
					if (info != null)
					{
						dict[info.type] += (int)info.Value;
					}
				}
			}
			return dict;
		}
	}

	/// <summary>
	/// The current role's skills at the levels it has raised them to, in table order; empty when
	/// there is no current role.
	/// </summary>
	public List<SkillInfo> SpecialAttackSkillInfo
	{
		get
		{
			List<SkillInfo> list = new List<SkillInfo>();
			RoleData data = CurPlayerData.Instance.avatarData;
			if (data != null)
			{
				foreach (int skill in GetRoleSkillIndexes(data.roleInfo.roleIndex))
				{
					SkillInfo info = GetSkillInfo(skill, GetRoleSkillLevel(RoleManager.ToUid(data.roleInfo.roleIndex), skill));
					if (info != null)
					{
						list.Add(info);
					}
				}
			}
			return list;
		}
	}
}
