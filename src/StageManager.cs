using System;
using System.Collections.Generic;

/// <summary>
/// The stages: their table (Resources/Dalvivo/ConfigStage.txt), which of them the player has
/// played and passed (kept in the player data), and the start and end of a run.
/// </summary>
public class StageManager
{
	public enum StageType
	{
		Normal,
		Training,
		Endless,
		fightAgainst,
	}

	const string TableName = "ConfigStage";
	const string Key_PassedStages = "Key_PassedStages";
	const string Key_PlayedStages = "Key_PlayedStages";

	static StageManager s_instance;
	public static StageManager Instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = new StageManager();
			}
			return s_instance;
		}
	}

	/// <summary>
	/// Called with the stage index when a stage starts.
	/// </summary>
	public event Action<int> onStageStart;

	/// <summary>
	/// Called with the stage index and whether it was won when a stage ends.
	/// </summary>
	public event Action<int, bool> onStageEnd;

	/// <summary>
	/// The stage the next startStage runs, as the stage buttons choose it.
	/// </summary>
	public int prepareStageIndex;

	Dictionary<int, StageInfo> stages;
	readonly HashSet<int> passed;
	readonly HashSet<int> played;
	bool running;

	StageManager()
	{
		passed = ReadSet(Key_PassedStages);
		played = ReadSet(Key_PlayedStages);
	}

	/// <summary>
	/// Null for a stage the table does not list.
	/// </summary>
	public StageInfo GetStageInfo(int stageIndex)
	{
		if (stages == null)
		{
			stages = new Dictionary<int, StageInfo>();
			foreach (List<string> row in SetupMgr.ReadTable(TableName))
			{
				StageInfo info = StageInfo.Parse(row);
				stages[info.stageIndex] = info;
			}
		}
		StageInfo found;
		stages.TryGetValue(stageIndex, out found);
		return found;
	}

	/// <summary>
	/// True once the player has won the stage.
	/// </summary>
	public bool HasPassedStage(int stageIndex)
	{
		return passed.Contains(stageIndex);
	}

	/// <summary>
	/// A stage's first run is its training; true once the player has run the stage to its end,
	/// won or lost.
	/// </summary>
	public bool HasStagePassedTrainingSection(int stageIndex)
	{
		return played.Contains(stageIndex) || passed.Contains(stageIndex);
	}

	/// <summary>
	/// Starts prepareStageIndex: the role chain picks the run's role before the runner is made, the
	/// scene enters the stage, the listeners are told (the run's window opens), then the start
	/// props fire.
	/// </summary>
	public void startStage()
	{
		int stageIndex = prepareStageIndex;
		running = true;
		IsSuccessStage = Global.Instance.starMgr.getStarByStageId(stageIndex) >= 3;
		SceneManager.Instance.SetCurrentStageID(stageIndex);
		RoleResetSystem.Instance.ResetRole();
		SceneGen.Instance.PrepareRun(stageIndex);
		SceneManager.Instance.OnStageStart(stageIndex);
		SceneStageMissionItem.OnStageStart(stageIndex);
		ExtraScore.Instance.ResetStage();
		if (onStageStart != null)
		{
			onStageStart(stageIndex);
		}
		PropManager.Instance.IgniteStageStartProps();
	}

	/// <summary>
	/// Ends the running stage once: records it as played (and passed when won), saves, then tells
	/// the listeners. A won map stage lets the map marker walk on. A call while no stage runs
	/// changes nothing.
	/// </summary>
	public void EndStage(int stageIndex, bool success)
	{
		if (!running)
		{
			return;
		}
		running = false;
		StageType type = GetStageType(stageIndex);
		IsEnterNextStage = success && (type == StageType.Normal || type == StageType.Training);
		played.Add(stageIndex);
		PlayerData.SetString(Key_PlayedStages, SerializeTool.CollectionToString(played, ","));
		if (success && passed.Add(stageIndex))
		{
			PlayerData.SetString(Key_PassedStages, SerializeTool.CollectionToString(passed, ","));
		}
		SceneStageMissionItem.OnStageEnd(stageIndex, success);
		if (onStageEnd != null)
		{
			onStageEnd(stageIndex, success);
		}
	}

	static HashSet<int> ReadSet(string key)
	{
		HashSet<int> set = new HashSet<int>();
		int[] saved = SerializeTool.ParseToArr(int.Parse, PlayerData.GetString(key, string.Empty), ",");
		if (saved != null)
		{
			set.UnionWith(saved);
		}
		return set;
	}

	/// <summary>
	/// The stage's type from the table; Normal for a stage the table does not list.
	/// </summary>
	public StageType GetStageType(int stageIndex)
	{
		StageInfo info = GetStageInfo(stageIndex);
		return info != null ? info.stageType : StageType.Normal;
	}

	const string Key_BuildBridge = "Key_BuildBridge";

	/// <summary>
	/// The stage last chosen on the stage map; the map opens centred on it.
	/// </summary>
	public int mapStageIndex = 101;

	/// <summary>
	/// Set when a won map stage ends: its result shows the stars and the map marker walks on to
	/// the next stage; the map clears it.
	/// </summary>
	public bool IsEnterNextStage;

	/// <summary>
	/// IsAwardStage: a stage won with three stars granted its materials; IsSuccessStage: set as a
	/// stage starts when it already has three stars (its prizes were paid), and once the map has
	/// played the unlock effect.
	/// </summary>
	public bool IsSuccessStage;
	public bool IsAwardStage;

	/// <summary>
	/// Bridge pieces built so far (saved); stages 11 to 20 open once all 11 are built.
	/// </summary>
	public int BuildBridge
	{
		get { return PlayerData.GetInt(Key_BuildBridge, 0); }
		set { PlayerData.SetInt(Key_BuildBridge, value); }
	}

	const string Key_BattleGoldSuccess = "Key_BattleGoldSuccessCount";
	const string Key_BattleJewelSuccess = "Key_BattleJewelSuccessCount";

	/// <summary>
	/// Battles won against a rival in the gold and in the jewel match (saved).
	/// </summary>
	public int BattleGoldSuccessCount
	{
		get { return PlayerData.GetInt(Key_BattleGoldSuccess, 0); }
		set { PlayerData.SetInt(Key_BattleGoldSuccess, value); }
	}

	public int BattleJewelSuccessCount
	{
		get { return PlayerData.GetInt(Key_BattleJewelSuccess, 0); }
		set { PlayerData.SetInt(Key_BattleJewelSuccess, value); }
	}
}
