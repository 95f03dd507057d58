using System.Collections.Generic;

/// <summary>
/// Runs the step-by-step tutorials (GuideId): one guide at a time, each step reported done by the
/// screen that shows it. A guide's step count comes from the GuideStep table; once its last step
/// is done the guide is saved as finished and never begins again.
/// </summary>
public class GuideMgr
{
	static GuideMgr s_instance;

	public static GuideMgr Instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = new GuideMgr();
			}
			return s_instance;
		}
	}

	const string Key_Finish = "Key_GuideFinish_";

	Dictionary<GuideId, int> stepCount;

	int cmdIndex;

	/// <summary>
	/// The guide running now, None when no guide runs.
	/// </summary>
	public GuideId curGuideId { get; private set; }

	/// <summary>
	/// True once the current step has been done and the guide waits on its next step.
	/// </summary>
	public bool IsOverCurCmd { get; private set; }

	public int CurCmdIndex()
	{
		return cmdIndex;
	}

	public bool isGuideFinish(GuideId id)
	{
		return PlayerData.GetBool(Key_Finish + (int)id, false);
	}

	/// <summary>
	/// Starts guide id at its first step; a finished guide is left alone, and while a guide runs no
	/// other begins (it begins once the running one is finished).
	/// </summary>
	public void BeginGuide(GuideId id)
	{
		if (id == GuideId.None || isGuideFinish(id) || curGuideId != GuideId.None)
		{
			return;
		}
		curGuideId = id;
		cmdIndex = 0;
		IsOverCurCmd = false;
	}

	/// <summary>
	/// The current step of guide id is done: the next step begins, or after the last one the
	/// guide is finished and saved. A report for a guide that is not running is ignored.
	/// </summary>
	public void OnCmdDone(GuideId id)
	{
		if (id == GuideId.None || curGuideId != id)
		{
			return;
		}
		cmdIndex++;
		IsOverCurCmd = true;
		if (cmdIndex >= GetStepCount(id))
		{
			PlayerData.SetBool(Key_Finish + (int)id, true);
			curGuideId = GuideId.None;
			cmdIndex = 0;
			IsOverCurCmd = false;
		}
	}

	int GetStepCount(GuideId id)
	{
		if (stepCount == null)
		{
			stepCount = new Dictionary<GuideId, int>();
			foreach (List<string> row in SetupMgr.ReadTable("GuideStep"))
			{
				stepCount[(GuideId)int.Parse(row[0])] = int.Parse(row[1]);
			}
		}
		int count;
		return stepCount.TryGetValue(id, out count) ? count : 1;
	}
}
