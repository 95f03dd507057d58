using System.Collections.Generic;

/// <summary>
/// A stage mission during a run, as the mission texts are built from it: the mission, how far the
/// run has got (curNum) and whether it is done. A stage always shows three; its stars are the
/// missions done, and a won stage keeps its best star count (StarMgr).
/// </summary>
public class SceneStageMissionItem
{
	public const int MissionNum = 3;

	public StageInfo.StarMission mission;

	public bool finish
	{
		get { return curNum >= mission.Count; }
	}

	/// <summary>
	/// The run's count for the mission: 1 for a won stage, the score, the coins; materials are
	/// counted by the material pickups.
	/// </summary>
	public int curNum
	{
		get
		{
			SceneManager mgr = SceneManager.Instance;
			switch (mission.type)
			{
				case StageInfo.StarMission.Type.Finish:
					return s_won && s_stage == mgr.GetCurrentStageID() ? 1 : 0;
				case StageInfo.StarMission.Type.Score:
					return (int)mgr.RunningScore_BeforeBuff;
				case StageInfo.StarMission.Type.Gold:
					return mgr.GoldCoinEarned;
				default:
					return componentNum;
			}
		}
	}

	public int componentNum;

	static int s_stage = -1;
	static bool s_won;
	static SceneStageMissionItem[] s_items;

	/// <summary>
	/// The current stage's three missions; a stage with fewer gets finish missions.
	/// </summary>
	public static SceneStageMissionItem[] CurrentSceneMissions
	{
		get
		{
			int stage = SceneManager.Instance.GetCurrentStageID();
			if (s_items == null || s_stage != stage)
			{
				s_stage = stage;
				s_won = false;
				StageInfo info = StageManager.Instance.GetStageInfo(stage);
				List<StageInfo.StarMission> list = info != null ? info.listStarMission : new List<StageInfo.StarMission>();
				s_items = new SceneStageMissionItem[MissionNum];
				for (int i = 0; i < MissionNum; i++)
				{
					SceneStageMissionItem item = new SceneStageMissionItem();
					item.mission = i < list.Count ? list[i] : new StageInfo.StarMission { type = StageInfo.StarMission.Type.Finish, Count = 1 };
					s_items[i] = item;
				}
			}
			return s_items;
		}
	}

	/// <summary>
	/// A new run of the stage counts its missions afresh.
	/// </summary>
	public static void OnStageStart(int stageIndex)
	{
		s_items = null;
		s_stage = -1;
		SceneStageMissionItem[] items = CurrentSceneMissions;
	}

	/// <summary>
	/// At the stage's end: a won stage records its stars when they beat the best.
	/// </summary>
	public static void OnStageEnd(int stageIndex, bool success)
	{
		SceneStageMissionItem[] items = CurrentSceneMissions;
		s_won = success;
		if (!success)
		{
			return;
		}
		int stars = currentStageStarInfo().GetStarNum();
		if (stars > Global.Instance.starMgr.getStarByStageId(stageIndex))
		{
			PlayerData.SetInt(StarMgr.Key_StageStar + stageIndex, stars);
		}
	}

	public class StarInfo
	{
		readonly SceneStageMissionItem[] items;

		public StarInfo(SceneStageMissionItem[] items)
		{
			this.items = items;
		}

		/// <summary>
		/// Stars of a lost stage are 0; a won one has one per mission done.
		/// </summary>
		public int GetStarNum()
		{
			if (!s_won)
			{
				return 0;
			}
			int n = 0;
			foreach (SceneStageMissionItem item in items)
			{
				if (item.finish)
				{
					n++;
				}
			}
			return n;
		}
	}

	public static StarInfo currentStageStarInfo()
	{
		return new StarInfo(CurrentSceneMissions);
	}
}
