/*
 * Lazily created singleton that ties the guide-tip config to the saved activity record. Init
 * creates the record; Start loads it, takes the config and subscribes to two mission events. Start
 * and both events pass a mission id to TriggerGuide, which activates every entry whose trigger
 * level is at or below it. PrePurge drops the instance and unsubscribes.
 */
using System.Collections.Generic;

public class GuideTipSystem : ISubModule, IPurge, IUpdate
{
    private static GuideTipSystem s_instance;
    private GuideActivityRecord record;
    private ConfigGuideTip config;

    public static GuideTipSystem Instance
    {
        get
        {
            if (s_instance == null)
                s_instance = new GuideTipSystem();
            return s_instance;
        }
    }

    #region interface
    public GuideTipEntry GetEntry(GuideTipIdentification id)
    {
        return config[id];
    }

    public bool CheckActivity (GuideTipIdentification id)
    {
        return record.CheckActivity(id);
    }
    #endregion

    public void Init ()
    {
        record = new GuideActivityRecord();
    }

    public void Start ()
    {
        // Relies on Init having created record.
        record.Init();
        // UIiGuideTipButton.Awake reads this flag and disables itself while it is false.
        enable = true;
        config = Global.Instance.setupMgr.configList.cconfigGuideTip;
        EventDispatchers.Regist(EventKeys.EventKey_ScoreMissionFinish, OnScoreMissionLevUp);
        EventDispatchers.Regist(EventKeys.EventKey_MissionSynsFromServer, OnScoreMissionSync);
        // Triggering against the current mission activates tips already unlocked when the module
        // starts.
        TriggerGuide(ScoreMissionManager.Instance.currentMission.CurrentScoreMission.ID);
    }

    public void FinishGuide (GuideTipIdentification id)
    {
        record.Finish(id);
    }

    private void OnScoreMissionSync (Events.IEvent e)
    {
        int missionID = e.getInt();
        TriggerGuide(missionID);
    }

    private void OnScoreMissionLevUp (Events.IEvent e)
    {
        int missionID = e.getInt();
        TriggerGuide(missionID);
    }

    private void TriggerGuide (int missionID)
    {
        foreach (GuideTipEntry item in config.dict.Values)
        {
            // For example mission 12 activates entries with triggerLev 12 or less; entries parsed
            // with a level of zero or less stay off.
            if (item.triggerLev <= missionID)
            {
                record.Trigger(item.id);
            }
        }
    }

    public void Update()
    {}

    public void PrePurge()
    {
        // With s_instance cleared the next Instance access builds a fresh object with no record or
        // config, so Init and Start must run again.
        s_instance = null;
        EventDispatchers.Remove(EventKeys.EventKey_ScoreMissionFinish, OnScoreMissionLevUp);
        EventDispatchers.Remove(EventKeys.EventKey_MissionSynsFromServer, OnScoreMissionSync);
    }

    public void Purge ()
    {}

    public bool enable
    {
        get;
        protected set;
    }
}
