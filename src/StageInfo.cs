using System.Collections.Generic;

/// <summary>
/// One stage as the stage table (Resources/Dalvivo/ConfigStage.txt) describes it.
/// </summary>
public class StageInfo
{
	public int stageIndex;
	public StageManager.StageType stageType;
	public string name;

	/// <summary>
	/// Columns in order: stage index, stage type (a StageManager.StageType name), name.
	/// </summary>
	public static StageInfo Parse(List<string> row)
	{
		StageInfo info = new StageInfo();
		info.stageIndex = int.Parse(row[0]);
		info.stageType = (StageManager.StageType)System.Enum.Parse(typeof(StageManager.StageType), row[1]);
		info.name = row.Count > 2 ? row[2] : string.Empty;
		return info;
	}

	/// <summary>
	/// One of the stage's three star missions (Resources/Dalvivo/StageStarMission.txt: stage, type,
	/// count): reach the finish, a score, a number of coins, or materials.
	/// </summary>
	public class StarMission
	{
		public enum Type
		{
			Finish,
			Score,
			Gold,
			Component,
		}

		public Type type;
		public int Count;

		public int missonCount
		{
			get { return Count; }
		}
	}

	static Dictionary<int, List<StarMission>> s_missions;

	public List<StarMission> listStarMission
	{
		get
		{
			if (s_missions == null)
			{
				s_missions = new Dictionary<int, List<StarMission>>();
				foreach (List<string> row in SetupMgr.ReadTable("StageStarMission"))
				{
					int stage = int.Parse(row[0]);
					if (!s_missions.ContainsKey(stage))
					{
						s_missions[stage] = new List<StarMission>();
					}
					StarMission m = new StarMission();
					m.type = (StarMission.Type)System.Enum.Parse(typeof(StarMission.Type), row[1]);
					m.Count = int.Parse(row[2]);
					s_missions[stage].Add(m);
				}
			}
			List<StarMission> list;
			return s_missions.TryGetValue(stageIndex, out list) ? list : new List<StarMission>();
		}
	}

	/// <summary>
	/// A material granted for three stars (Resources/Dalvivo/StageStarPrizes.txt: stage, type, count).
	/// </summary>
	public class StarPrizes
	{
		public ComponentMgr.ComponentType prizesType;
		public int prizesCount;
	}

	static Dictionary<int, List<StarPrizes>> s_prizes;

	public List<StarPrizes> listStarPrizes
	{
		get
		{
			if (s_prizes == null)
			{
				s_prizes = new Dictionary<int, List<StarPrizes>>();
				foreach (List<string> row in SetupMgr.ReadTable("StageStarPrizes"))
				{
					int stage = int.Parse(row[0]);
					if (!s_prizes.ContainsKey(stage))
					{
						s_prizes[stage] = new List<StarPrizes>();
					}
					StarPrizes p = new StarPrizes();
					p.prizesType = (ComponentMgr.ComponentType)System.Enum.Parse(typeof(ComponentMgr.ComponentType), row[1]);
					p.prizesCount = int.Parse(row[2]);
					s_prizes[stage].Add(p);
				}
			}
			List<StarPrizes> list;
			return s_prizes.TryGetValue(stageIndex, out list) ? list : new List<StarPrizes>();
		}
	}
}
