using System.Collections.Generic;

/// <summary>
/// Picks the role for a run as it starts: the chain's members are asked in order of priority,
/// highest first, and the first that sets a role ends the round. Counts the runs for the random
/// role.
/// </summary>
public class RoleResetSystem : ISubModule
{
	static RoleResetSystem s_instance;
	public static RoleResetSystem Instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = new RoleResetSystem();
			}
			return s_instance;
		}
	}

	readonly List<ISetRoleChain> chain = new List<ISetRoleChain>();

	/// <summary>
	/// Members that took themselves out, even before they were added, never join again.
	/// </summary>
	readonly HashSet<ISetRoleChain> released = new HashSet<ISetRoleChain>();

	public void AddToSetRoleChain(ISetRoleChain member)
	{
		if (member == null || released.Contains(member) || chain.Contains(member))
		{
			return;
		}
		chain.Add(member);
		chain.Sort((a, b) => b.priority.CompareTo(a.priority));
	}

	public void RemoveFromSetRoleChain(ISetRoleChain member)
	{
		released.Add(member);
		chain.Remove(member);
	}

	/// <summary>
	/// Asks the chain for the run's role (StageManager.startStage, before the runner is made); true
	/// when one was set.
	/// </summary>
	public bool ResetRole()
	{
		foreach (ISetRoleChain member in chain.ToArray())
		{
			if (member.SetCurRole())
			{
				return true;
			}
		}
		return false;
	}

	void cb_stageStart(int stageIndex)
	{
		SceneManager.Instance.playTimes++;
	}

	void ISubModule.Init()
	{
	}

	void ISubModule.Start()
	{
		AddToSetRoleChain(new ExperienceRoleMgr());
		AddToSetRoleChain(new RandomRoleMgr());
		StageManager.Instance.onStageStart += cb_stageStart;
	}

	void IUpdate.Update()
	{
	}

	void IPurge.PrePurge()
	{
		StageManager.Instance.onStageStart -= cb_stageStart;
	}

	void IPurge.Purge()
	{
		s_instance = null;
	}
}
