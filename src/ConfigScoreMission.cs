/*
 * Builds ScoreMission records from rows of string columns and indexes them by ID for lookup. reset
 * reads each row in the column order ID, score multiplier, comma-separated task IDs, next mission
 * ID and finish award. initDict then fills the dictionary and sets DefaultTaskID from the first
 * row. ExistScoreMission and GetScoreMission read _dict, so initDict must have run first.
 */
using Assets.Scripts.gamelogic.script;
using System;
using System.Collections.Generic;

public class ConfigScoreMission : AbstractConfig
{
    [UnityEngine.SerializeField]
    private List<ScoreMission> listScoreMission;
    private Dictionary<int, ScoreMission> _dict;

    public int DefaultTaskID = 1;

    public override void reset(List<List<string>> data)
    {
        listScoreMission = new List<ScoreMission>();
        foreach (List<string> line in data)
        {
            int k = 0;

            ScoreMission scoreMission = new ScoreMission();
            scoreMission.ID = int.Parse(line[k]);
            scoreMission.ScoreMulti = int.Parse(line[++k]);
            scoreMission.listScoreTaskID = new List<int>();
            // A task column of "-1" leaves an empty task list; otherwise "3,5," yields [3, 5],
            // because empty entries are dropped.
            if (line[++k] != "-1")
            {
                string[] task_strs = line[k].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var item in task_strs)
                {
                    scoreMission.listScoreTaskID.Add(int.Parse(item));
                }
            }

            scoreMission.NextMissionID = int.Parse(line[++k]);
            // A "-1" award column leaves FinishAward null; an award that BaseItem.Parse turns into
            // null is logged, but the mission is still added.
            if (line[++k] != "-1")
            {
                scoreMission.FinishAward = BaseItem.Parse(line[k]);
                if (scoreMission.FinishAward == null)
                {
                    Debugger.LogError("积分任务奖励错误：" + line[k]);
                }
            }
            listScoreMission.Add(scoreMission);
        }
    }

    protected override void generalList()
    {
    }
    protected override void initDict()
    {
        _dict = new Dictionary<int, ScoreMission>();
        // The first parsed row's ID becomes the default, so an empty table throws here.
        DefaultTaskID = listScoreMission[0].ID;
        foreach (ScoreMission item in listScoreMission)
        {
            // Indexer assignment lets a later row with a duplicate ID replace the earlier one
            // instead of throwing.
            _dict[item.ID] = item;
        }
    }

    public bool ExistScoreMission(int ID)
    {
        return _dict.ContainsKey(ID);
    }
    public ScoreMission GetScoreMission(int ID)
    {
        ScoreMission mission = null;
        // An unknown ID returns null rather than throwing.
        _dict.TryGetValue(ID, out mission);
        return mission;
    }
}
