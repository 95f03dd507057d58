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
				s_instance.RegistRunListeners();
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

	public void OnBossKilled(RoleData boss)
	{
		if (onBossKilled != null)
		{
			onBossKilled(boss);
		}
	}

	int currentStageID;
	float startZ;
	float stageScore;

	public int GetCurrentStageID()
	{
		return currentStageID;
	}

	/// <summary>
	/// Names the stage about to start before its runner is made, for the role chosen for it.
	/// </summary>
	public void SetCurrentStageID(int stageID)
	{
		currentStageID = stageID;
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
			return Distance * SysConfig.Instance.DistanceToScoreRatio + extraScore;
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
		ResetRun();
		runner = SimDriving.Instance;
		if (runner)
		{
			runner.RoleStartJump += OnJump;
		}
		if (onStageStart != null)
		{
			onStageStart(stageID);
		}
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
		StageScore_AfterBuff = stageScore * Mathf.Max(1, StageScoreBuff()) * (100 + StagePetBuff()) / 100f;
		IsInStage = false;
		if (runner)
		{
			runner.RoleStartJump -= OnJump;
		}
		FinishRun();
		TriggerRunStatistics();
		if (onStageFinish != null)
		{
			onStageFinish(currentStageID, success);
		}
	}

	// ---- the run: gold, energy, extra score and the props' timed effects ----

	/// <summary>
	/// Energy the skill gauge holds when full.
	/// </summary>
	public const float EnergyThreshold = 50f;

	/// <summary>
	/// Called with the stage ID when a stage starts, and with it and the outcome when it finishes.
	/// </summary>
	public event Action<int> onStageStart;
	public event Action<int, bool> onStageFinish;

	/// <summary>
	/// Called with the run's gold when a pickup adds to it.
	/// </summary>
	public event Action<int> onGoldChange;

	/// <summary>
	/// Gold picked up in this run.
	/// </summary>
	public int GoldCoinEarned { get; private set; }

	/// <summary>
	/// Revives used in this run.
	/// </summary>
	public int reviveTimes;

	float extraScore;
	float energy;
	int goldTimesFull;
	int scorePropBuff;
	int attackBuff;
	int defenseBuff;
	int fullHPBuff;
	float doubleGoldUntil;
	float doubleScoreUntil;
	float lockEnergyUntil;
	float multiThroughUntil;

	void RegistRunListeners()
	{
		GameNodeMessage.Instance.RegistOneByOne(GameNode.StartFighting, new NSSceneManager.StartGameListener());
		onBossKilled += delegate { CountInRun(ref bossesKilled, StatisticType.TotalKillBoss); };
	}

	/// <summary>
	/// Monsters (of them those beaten in a jump and in a slide) and bosses beaten, and jumps made,
	/// in this run.
	/// </summary>
	int monstersKilled;
	int jumpKills;
	int downKills;
	int bossesKilled;
	int jumps;
	SimDriving runner;

	/// <summary>
	/// The runner knocked a monster off the road.
	/// </summary>
	public void OnMonsterKilled()
	{
		CountInRun(ref monstersKilled, StatisticType.TotalKillMonsters);
	}

	/// <summary>
	/// The runner beat a monster by jumping on it, or by sliding into it.
	/// </summary>
	public void OnMonsterBeaten(bool byJump)
	{
		if (byJump)
		{
			CountInRun(ref jumpKills, StatisticType.TotalJumpKillMonster);
		}
		else
		{
			CountInRun(ref downKills, StatisticType.TotalDownKillMonster);
		}
	}

	void OnJump(Params.Param p)
	{
		CountInRun(ref jumps, StatisticType.TotalJumpCount);
	}

	void CountInRun(ref int count, StatisticType total)
	{
		if (IsInStage)
		{
			count++;
			StatisticTrigger.Instance.Trigger(total, 1);
		}
	}

	/// <summary>
	/// The finished run counts for the daily tasks and the score missions: its score, distance,
	/// gold, revives, and its best counts of one run.
	/// </summary>
	void TriggerRunStatistics()
	{
		StatisticTrigger trigger = StatisticTrigger.Instance;
		int score = (int)StageScore_AfterBuff;
		trigger.Trigger(StatisticType.TotalScore, score);
		trigger.Trigger(StatisticType.SingleScore, score);
		trigger.Trigger(StatisticType.TotalDistance, (int)stageDistance);
		trigger.Trigger(StatisticType.SingleDistance, (int)stageDistance);
		trigger.Trigger(StatisticType.TotalGold, GoldCoinEarned);
		trigger.Trigger(StatisticType.SingleGold, GoldCoinEarned);
		trigger.Trigger(StatisticType.TotalRevive, reviveTimes);
		trigger.Trigger(StatisticType.SingleRevive, reviveTimes);
		trigger.Trigger(StatisticType.SingleKillMonsters, monstersKilled);
		trigger.Trigger(StatisticType.SingleJumpKillMonster, jumpKills);
		trigger.Trigger(StatisticType.SingleDownKillMonster, downKills);
		trigger.Trigger(StatisticType.SingleKillBoss, bossesKilled);
		trigger.Trigger(StatisticType.SingleJumpCount, jumps);
	}

	void ResetRun()
	{
		extraScore = 0f;
		energy = 0f;
		GoldCoinEarned = 0;
		reviveTimes = 0;
		monstersKilled = bossesKilled = jumps = jumpKills = downKills = 0;
		goldTimesFull = 1;
		scorePropBuff = attackBuff = defenseBuff = fullHPBuff = 0;
		doubleGoldUntil = doubleScoreUntil = lockEnergyUntil = multiThroughUntil = 0f;
	}

	/// <summary>
	/// The run's gold, with its buffs, goes to the player's coins; a fight's gold is paid by its
	/// result (ResultFightAgainst, or ResultBattleLast when the result comes later).
	/// </summary>
	void FinishRun()
	{
		doubleGoldUntil = doubleScoreUntil = lockEnergyUntil = multiThroughUntil = 0f;
		if (GetCurrentStageType() != StageManager.StageType.fightAgainst)
		{
			GoldMgr.Instance.AddCoins(GoldCoinEarnedAfterFinalBuff);
		}
	}

	/// <summary>
	/// The finished stage's score before its buffs.
	/// </summary>
	public float StageScore_BeforeBuff
	{
		get { return stageScore; }
	}

	/// <summary>
	/// The score multiplier the extra-score roulette reached.
	/// </summary>
	public int StageScoreBuff()
	{
		return ExtraScore.Instance.ExtraScoreTimes;
	}

	/// <summary>
	/// The current pet's score bonus, in percent (none before the pets are loaded).
	/// </summary>
	public int StagePetBuff()
	{
		PetInfo pet = PetManager.Instance.dicPets != null ? PetManager.Instance.getPetInfo() : null;
		return pet != null ? pet.ScoreBuffPercent : 0;
	}

	/// <summary>
	/// The run's gold, doubled for a player who bought double gold for ever.
	/// </summary>
	public int GoldCoinEarnedAfterStageGoldBuff
	{
		get { return GoldCoinEarned * (PersisitentAttribute.Instance.HasPersistentAttr(PersistentFlags.PersistentDoubleGolds) ? 2 : 1); }
	}

	/// <summary>
	/// The gold the player gets for the run.
	/// </summary>
	public int GoldCoinEarnedAfterFinalBuff
	{
		get { return GoldCoinEarnedAfterStageGoldBuff; }
	}

	/// <summary>
	/// Metres run since the stage started (the finished stage's distance after it).
	/// </summary>
	public float Distance
	{
		get
		{
			if (!IsInStage)
			{
				return stageDistance;
			}
			stageDistance = Mathf.Max(0f, SimDriving.Position.z - startZ);
			return stageDistance;
		}
	}
	float stageDistance;

	public StageManager.StageType GetCurrentStageType()
	{
		StageInfo info = StageManager.Instance.GetStageInfo(currentStageID);
		return info != null ? info.stageType : StageManager.StageType.Normal;
	}

	/// <summary>
	/// Each picked-up coin counts this many times: 2 while double gold runs, times the run's gold
	/// multiplier.
	/// </summary>
	public int PropGoldTimes
	{
		get { return goldTimesFull * (Time.time < doubleGoldUntil ? 2 : 1); }
	}

	/// <summary>
	/// Prop score counts twice while the double score prop runs.
	/// </summary>
	public int PropScoreTimes
	{
		get { return Time.time < doubleScoreUntil ? 2 : 1; }
	}

	/// <summary>
	/// Adds gold without telling the gold display.
	/// </summary>
	public void AddGoldCoin(int num)
	{
		GoldCoinEarned += num * PropGoldTimes;
	}

	/// <summary>
	/// Adds picked-up gold: each coin also fills the skill gauge by one.
	/// </summary>
	public void AddGoldCoinWithEvent(int num)
	{
		AddGoldCoin(num);
		AddEnergy(num);
		if (onGoldChange != null)
		{
			onGoldChange(GoldCoinEarned);
		}
	}

	public void AddScore(int score, ScoreSource source)
	{
		if (!IsInStage)
		{
			return;
		}
		int times = source == ScoreSource.Prop ? PropScoreTimes : 1;
		extraScore += score * times * (100 + scorePropBuff) / 100f;
	}

	public float Energy
	{
		get { return Time.time < lockEnergyUntil ? EnergyThreshold : energy; }
	}

	public float GetCurrentEnergyThreshold()
	{
		return EnergyThreshold;
	}

	public void AddEnergy(int value)
	{
		energy = Mathf.Clamp(energy + value, 0f, EnergyThreshold);
	}

	public void ClearEnergy()
	{
		energy = 0f;
		lockEnergyUntil = 0f;
	}

	public void StartDoubleGoldProp(float seconds)
	{
		doubleGoldUntil = Time.time + seconds;
	}

	public void StartGoldTimes_Full(int times)
	{
		goldTimesFull = Mathf.Max(1, times);
	}

	public void StartDoubleScoreProp(float seconds)
	{
		doubleScoreUntil = Time.time + seconds;
		OnDoubleScoreStart();
	}

	/// <summary>
	/// The gauge stays full for the given seconds.
	/// </summary>
	public void StartLockEnergy(float seconds)
	{
		lockEnergyUntil = Time.time + seconds;
	}

	/// <summary>
	/// For the given seconds the runner goes through obstacles.
	/// </summary>
	public void StartPropMultiThroughAttack(float seconds)
	{
		multiThroughUntil = Time.time + seconds;
	}

	public bool IsMultiThrough
	{
		get { return Time.time < multiThroughUntil; }
	}

	/// <summary>
	/// Percent added to the score the run's props and awards give.
	/// </summary>
	public void AddScorePropBuff(int percent)
	{
		scorePropBuff += percent;
	}

	public void AddAttackForCurrentStage(int value)
	{
		attackBuff += value;
	}

	public void AddDefenseForCurrentStage(int value)
	{
		defenseBuff += value;
	}

	public void AddFullHPForCurrentStage(int value)
	{
		fullHPBuff += value;
	}

	/// <summary>
	/// Runs started since the current role was last given to the player; the random role
	/// picks a new role at set counts of it.
	/// </summary>
	public int playTimes;

	/// <summary>
	/// Dispatched (GlobalDispatcher) when the double score prop starts, and when its time is over.
	/// </summary>
	public const string Event_DoubleScore_Start = "Event_DoubleScore_Start";
	public const string Event_DoubleScore_Finish = "Event_DoubleScore_Finish";

	/// <summary>
	/// The score rate the run shows: 1 plus what the extra-score roulette added.
	/// </summary>
	public int ExtraScoreRate
	{
		get { return 1 + ExtraScore.Instance.ExtraScoreTimes; }
	}

	bool doubleScoreRunning;

	/// <summary>
	/// Tells of the start, and of the finish once the (maybe prolonged) double score time is over.
	/// </summary>
	void OnDoubleScoreStart()
	{
		GlobalDispatcher.dispatchEvent(Event_DoubleScore_Start);
		if (!doubleScoreRunning)
		{
			doubleScoreRunning = true;
			Global.Instance.StartCoroutine(WaitDoubleScoreFinish());
		}
	}

	System.Collections.IEnumerator WaitDoubleScoreFinish()
	{
		while (Time.time < doubleScoreUntil)
		{
			yield return null;
		}
		doubleScoreRunning = false;
		GlobalDispatcher.dispatchEvent(Event_DoubleScore_Finish);
	}
}
