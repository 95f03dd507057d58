/*
 * Holds guide-tip rows read from a table and an id lookup over them. reset turns each row into a
 * GuideTipEntry through GuideTipEntry.Parse and logs ids that appear more than once, and initDict
 * builds the dictionary the indexer reads from that list, so the lookup only reflects rows loaded
 * by an earlier reset.
 */
using Assets.Scripts.gamelogic.script;
using System.Collections.Generic;
using UnityEngine;

public class ConfigGuideTip : AbstractConfig
{
    [SerializeField]
    private List<GuideTipEntry> list;
    public Dictionary<GuideTipIdentification, GuideTipEntry> dict = new Dictionary<GuideTipIdentification,GuideTipEntry>();

    /// <summary>
    /// Returns null for an id with no entry instead of throwing.
    /// </summary>
    public GuideTipEntry this[GuideTipIdentification id]
    {
        get
        {
            GuideTipEntry value = null;
            if(dict.TryGetValue(id, out value))
            {
                return value;
            }
            return null;
        }
    }

    public override void reset (List<List<string>> data)
    {
        list = new List<GuideTipEntry>();
        foreach (List<string> tem in data)
        {
            list.Add(GuideTipEntry.Parse(tem));
        }
        // Repeated ids are only logged here and loading goes on.
        CheckRepeat();
    }

    private void CheckRepeat()
    {
        HashSet<GuideTipIdentification> ids = new HashSet<GuideTipIdentification>();
        foreach (GuideTipEntry item in list)
        {
            if (!ids.Add(item.id))
            {
                Debugger.LogError("repeat id : " + item.id);
            }
        }
    }

    protected override void generalList()
    {}

    protected override void initDict ()
    {
        dict = new Dictionary<GuideTipIdentification, GuideTipEntry>();
        for (int i = 0, imax = list.Count; i < imax; ++i)
        {
            // Index assignment instead of Add, so a repeated id keeps the last row rather than
            // throwing.
            dict[list[i].id] = list[i];
        }
    }

}
