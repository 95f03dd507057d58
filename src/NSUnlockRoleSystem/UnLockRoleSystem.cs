/*
 * Unlocks roles when score missions reach set levels, and decides how the player is told.
 * UnLockRoleSystem is a lazily created singleton whose Start builds a ScoreMissionUnlockRole. That
 * object maps mission levels to roles not yet purchased and listens for the mission-finish event.
 * When an event's level matches, the role is marked purchased. The unlock tip is then shown at
 * once, or, while in a stage, the role is queued in the singleton so that ShowUnlockTip can show
 * it later, one per call. PrePurge removes the event listener.
 */
using System.Collections.Generic;
using NSUnlockRoleSystem;

public class UnLockRoleSystem : ISubModule, IOnUnlockRole,IPurge, IUpdate
{
	private static UnLockRoleSystem s_instance = null;
	private ScoreMissionUnlockRole scoreMissionUnlock = null;
	public static UnLockRoleSystem Instance
	{
		get
		{
			if(s_instance == null)
            {
				s_instance = new UnLockRoleSystem();
			}
			return s_instance;
		}
	}

    /// <summary>
    /// Holds roles unlocked during a stage, in unlock order.
    /// </summary>
    Queue<int> unlockRoleBuffer = new Queue<int>();

    #region ISubModule implementation

    void ISubModule.Init()
    {
        
    }

    void ISubModule.Start()
    {
        scoreMissionUnlock = new ScoreMissionUnlockRole(this);
        scoreMissionUnlock.Init();
    }

    #endregion

    #region IUpdate implementation

    void IUpdate.Update()
    {
    }

    #endregion

    #region IPurge implementation

    void IPurge.PrePurge()
    {
        // Start must have run first, since scoreMissionUnlock is created there.
        scoreMissionUnlock.Purge();
    }

    void IPurge.Purge()
    {
        
    }

    #endregion

    void IOnUnlockRole.OnUnlockRole(int roleIndex)
    {
        unlockRoleBuffer.Enqueue(roleIndex);
    }

    public bool HasRoleBuffer()
    {
        return unlockRoleBuffer.Count > 0;
    }

    public void ShowUnlockTip()
    {
        if(unlockRoleBuffer.Count > 0)
        {
            UITipMount.ShowTip(UITipId.RoleUnlockTip, Params.Factory.Create(unlockRoleBuffer.Dequeue()));
        }
    }
}

namespace NSUnlockRoleSystem
{
    class ScoreMissionUnlockRole
    {
        IOnUnlockRole mOnUnlock;
        //积分任务解锁
        Dictionary<int, int> scoreLev_role = new Dictionary<int, int>();
        public ScoreMissionUnlockRole(IOnUnlockRole unlock)
        {
            mOnUnlock = unlock;
        }
        public void Init()
        {
            List<int> roleList = RoleManager.Instance.allAvatarIndexList;
            // Only roles with a positive scoreMissionLev that are not yet purchased get an entry.
            // If two roles share a level, the later one in allAvatarIndexList overwrites the
            // earlier.
            foreach (int index in roleList)
            {
                RoleInfo info = RoleManager.Instance.GetRoleInfo(index);
                if (info == null)
                {
                    continue;
                }
                if (info.scoreMissionLev <= 0)
                {
                    continue;
                }
                if (HasPurchaseRole(index))
                {
                    continue;
                }
                //积分任务解锁  
                scoreLev_role[info.scoreMissionLev] = index;
            }
            //注册回调
            EventDispatchers.Regist(EventKeys.EventKey_ScoreMissionFinish, handleOnScoreMissionUpgrade);
        }

        public void Purge()
        {
            EventDispatchers.Remove(EventKeys.EventKey_ScoreMissionFinish, handleOnScoreMissionUpgrade);
        }

        private void handleOnScoreMissionUpgrade(Events.IEvent e)
        {
            // The event carries the reached mission level, and levels with no entry are ignored.
            int lev = e.getInt();
            if (!scoreLev_role.ContainsKey(lev))
            {
                return;
            }
            //解锁角色
            int roleIndex = scoreLev_role[lev];
            // Checked again because the role may have been purchased some other way since Init.
            if (HasPurchaseRole(roleIndex))
            {
                return;
            }

            RoleManager.Instance.OnAvatarPurchased(RoleData.ID.Create(roleIndex));
            // Removing the entry means a repeated event for the same level unlocks nothing more.
            scoreLev_role.Remove(lev);

            //提示解锁角色
            if (SceneManager.IsInStage)
            {
                mOnUnlock.OnUnlockRole(roleIndex);
            }
            else
            {
                UITipMount.ShowTip(UITipId.RoleUnlockTip, Params.Factory.Create(roleIndex));
            }
        }

        private bool HasPurchaseRole(int roleIndex)
        {
            uint uid = RoleManager.Instance.GetAvatarUidByIndex(roleIndex);
            return RoleManager.Instance.IsAvatarPurchased(uid);
        }
    }
}
