using System;
using UnityEngine;

/// <summary>
/// The run in the scene: which stage is running and the score the player makes in it. The
/// running score is the distance the runner has gone since the stage started, times
/// SysConfig.DistanceToScoreRatio; at the finish it is kept as the stage score.
/// </summary>
public class SceneManager
{
	static SceneManager s_instance;
	public static SceneManager Instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = new SceneManager();
			}
			return s_instance;
		}
	}

	/// <summary>
	/// True from the start of a stage until its finish.
	/// </summary>
	public static bool IsInStage { get; private set; }

	/// <summary>
	/// Called with the boss's role when the player defeats a boss.
	/// </summary>
	public event Action<RoleData> onBossKilled;

	int currentStageID;
	float startZ;
	float stageScore;

	public int GetCurrentStageID()
	{
		return currentStageID;
	}

	/// <summary>
	/// While a stage runs, the score so far; after the finish, the stage's score.
	/// </summary>
	public float RunningScore_BeforeBuff
	{
		get
		{
			if (!IsInStage)
			{
				return stageScore;
			}
			return Mathf.Max(0f, SimDriving.Position.z - startZ) * SysConfig.Instance.DistanceToScoreRatio;
		}
	}

	/// <summary>
	/// The finished stage's score with its buffs.
	/// </summary>
	public float StageScore_AfterBuff { get; private set; }

	/// <summary>
	/// Enters the stage; the runner's position now is where the distance counts from.
	/// </summary>
	public void OnStageStart(int stageID)
	{
		currentStageID = stageID;
		startZ = SimDriving.Position.z;
		stageScore = 0f;
		StageScore_AfterBuff = 0f;
		IsInStage = true;
	}

	/// <summary>
	/// Leaves the stage and keeps its score; the stage ID stays for the result screens.
	/// </summary>
	public void OnStageFinish(bool success)
	{
		if (!IsInStage)
		{
			return;
		}
		stageScore = RunningScore_BeforeBuff;
		StageScore_AfterBuff = stageScore;
		IsInStage = false;
	}

	/// <summary>
	/// Runs started since the current role was last given to the player; the random role
	/// picks a new role at set counts of it.
	/// </summary>
	public int playTimes;
}
