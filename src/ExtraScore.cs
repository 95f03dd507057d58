/*
 * Tracks the pre-race score multiplier stage in a singleton that is created on first use.
 * ListTimes from SysConfig gives the multiplier for each stage. The upgrade tables are copied into
 * a dictionary keyed by their list index. Each OnUpgrade call rolls a weighted next stage from the
 * current stage's table and broadcasts the new stage, and ResetStage sets it back to 0.
 */
using UnityEngine;
using System.Collections.Generic;
using static Events;

public class ExtraScore
{
    public const string Key_ExtraScoreStageChange = "Key_ExtraScoreStageChange";

    private ExtraScore()
    {
        dictUpgrade = new Dictionary<int, ScoreUpgrade>();
        List<ExtraScore.ScoreUpgrade> listUpgrade = SysConfig.Instance.listExtraScoreUpgrade;
        // The last stage never upgrades, so the config needs one table for each earlier stage,
        // which is MaxStages tables. An empty list skips this check.
        if(listUpgrade.Count > 0 && listUpgrade.Count != MaxStages)
        {
            Debug.LogError("赛前积分道具的配置对应不上！");
        }

        for (int i = 0; i < listUpgrade.Count; i++)
        {
            dictUpgrade[i] = listUpgrade[i];
        }
    }

    public static ExtraScore Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new ExtraScore();
            }

            return s_instance;
        }
    }

    [System.Serializable]
    public class UpgradeProb
    {
        public int iStage;
        public int iProb;
    }

    [System.Serializable]
    public class ScoreUpgrade
    {
        public List<UpgradeProb> listUpgrade = new List<UpgradeProb>();
        public int iTotalProb;
        public int iStage;

        public int RollNextStage()
        {
            // Weighted pick: with 0,40;1,30;2,20;3,10 the total is 100. A roll of 75 passes the
            // running sums 40 and 70 and stops at 90, giving stage 2. If no running sum reaches
            // the roll, the table's own iStage is kept.
            int iRoll = Random.Range(1, iTotalProb + 1);
            int iTotal = 0;

            int iStage = this.iStage;
            for (int j = 0; j < listUpgrade.Count; j++)
            {
                iTotal += listUpgrade[j].iProb;
                if (iTotal >= iRoll)
                {
                    iStage = listUpgrade[j].iStage;
                    break;
                }
            }

            return iStage;
        }

        //info 格式 0,40;1,30;2,20;3,10
        public static ScoreUpgrade Parse(string info)
        {
            ScoreUpgrade scoreUpgrade = new ScoreUpgrade();

            string[] infos = info.Split(new char[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries);
            foreach(string upgrade in infos)
            {
                string[] subs = upgrade.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
                // An entry without both a stage and a weight is logged and skipped. A number that
                // fails to parse leaves its field at 0.
                if(subs.Length < 2)
                {
                    Debugger.LogError("赛前积分加倍在Sysconfig中配置错误！");
                    continue;
                }

                UpgradeProb prob = new UpgradeProb();
                int.TryParse(subs[0], out prob.iStage);
                int.TryParse(subs[1], out prob.iProb);

                scoreUpgrade.listUpgrade.Add(prob);
                scoreUpgrade.iTotalProb += prob.iProb;
            }

            return scoreUpgrade;
        }
    }

    private static ExtraScore s_instance = null;

    Dictionary<int, ScoreUpgrade> dictUpgrade ;
    public int ExtraScoreTimes
    {
        get 
        {
            // An empty multiplier list returns 0 instead of indexing into it.
            if (ListTimes.Count <= 0)
                return 0;

            return ListTimes[CurrentStage];

        }
    }

    public List<int> ListTimes
    {
        get { return SysConfig.Instance.listExtraScoreTimes; }
    }

    public int MaxStages
    {
        // Stages count from 0, so three multipliers give stages 0 to 2.
        get { return ListTimes.Count - 1; }
    }

    public int CurrentStage { get; private set; }

    public bool IsAtMaxStage
    {
        get { return CurrentStage >= MaxStages; }
    }

    public void ResetStage()
    {
        CurrentStage = 0;
    }

    public void OnUpgrade()
    {
        // At the last stage nothing is rolled and no event is sent.
        if (CurrentStage >= MaxStages)
            return;
        // The dictionary must hold a table whose key is the current stage index.
        CurrentStage = dictUpgrade[CurrentStage].RollNextStage();
        GlobalDispatcher.dispatchEvent(Key_ExtraScoreStageChange, new Event_int(CurrentStage));
    }
}
