/*
 * Parses rows of string columns into ScoreTask records and indexes them by ID. Columns are read in
 * order: ID, type, finish count, extra parameter, icon and description. Non-numeric numeric
 * columns make int.Parse throw. Lookups read _dict, which initDict fills.
 */
using Assets.Scripts.gamelogic.script;
using System.Collections.Generic;
using FishEye;

public class ConfigScoreTask : AbstractConfig
{
    [UnityEngine.SerializeField]
    private List<ScoreTask> listScoreTask;
    private Dictionary<int, ScoreTask> _dict;

    public override void reset(List<List<string>> data)
    {
        listScoreTask = new List<ScoreTask>();
        foreach (List<string> line in data)
        {
            int k = 0;
            ScoreTask scoreTask = new ScoreTask();
            scoreTask.ID = int.Parse(line[k]);
            // The table's type number is shifted by 1000 before the cast, so a column value of 3
            // becomes StatisticType 1003.
            scoreTask.TaskType = (StatisticType)(int.Parse(line[++k]) + 1000);
            scoreTask.FinishCount = int.Parse(line[++k]);
            scoreTask.ExtraParam = int.Parse(line[++k]);
            scoreTask.Icon = line[++k];
            scoreTask.Describe = line[++k];

            listScoreTask.Add(scoreTask);
        }
    }

    protected override void generalList()
    {
    }
    protected override void initDict()
    {
        _dict = new Dictionary<int, ScoreTask>();
        foreach (ScoreTask item in listScoreTask)
        {
            // A later row with a duplicate ID overwrites the earlier one.
            _dict[item.ID] = item;
        }
    }

    public bool ExistScoreTask(int ID)
    {
        return _dict.ContainsKey(ID);
    }
    public ScoreTask GetScoreTask(int ID)
    {
        ScoreTask o = null;
        // Unknown IDs yield null.
        _dict.TryGetValue(ID, out o);
        return o;
    }
}
