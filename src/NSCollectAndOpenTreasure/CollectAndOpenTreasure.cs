/*
 * Opens every pending treasure and queues a description of each reward so the caller can show them
 * one at a time. OpenAllTreasure first clears the queue. It then keeps taking a prop id from the
 * count record while the id is above zero, looks up that prop, uses its PropValue to pick a random
 * item, dispatches the award and queues the box name, the first awarded item and a remaining
 * count. Callers then take entries through PropTreasureRecord, oldest first. Start initialises the
 * count record, and PrePurge purges it and drops the lazily created singleton.
 */
using System.Collections.Generic;
using NSCollectAndOpenTreasure;

public class CollectAndOpenTreasure : ISubModule, IPurge,IUpdate
{
    /// <summary>
    /// Created on first access to Instance and cleared in PrePurge, so the next access after a
    /// purge builds a new object with fresh records.
    /// </summary>
    static CollectAndOpenTreasure s_instance;

    TraesureCountRecord treasureCount = new TraesureCountRecord();
    TreasureContentRecord treasureRecord = new TreasureContentRecord();

    #region ISubModule Members

    void ISubModule.Init()
    {
    }

    void ISubModule.Start()
    {
        treasureCount.Init();
    }

    #endregion

    #region IPurge Members

    void IUpdate.Update()
    {
    }

    void IPurge.PrePurge()
    {
        treasureCount.Purge();
        s_instance = null;
    }

    void IPurge.Purge()
    {
    }

    #endregion

    public static CollectAndOpenTreasure Instance
    {
        get
        {
            if (s_instance == null)
                s_instance = new CollectAndOpenTreasure();
            return s_instance;
        }
    }

    //解释打开的物品
    public bool OpenAllTreasure()
    {
        treasureRecord.ClearRecords();
        int num;
        // The loop runs until GetTraesure returns zero or a negative number; each positive value
        // is treated as a prop id.
        while ((num = treasureCount.GetTraesure()) > 0)
        {
            PropInfo data = PropManager.Instance.GetPropInfo(num);
            // The prop's PropValue is cast to int and used as the index for random item selection.
            int roleIndex = (int)data.PropValue;
            var tempVal = CommonFunctions.DispatchAward(RandomItemMgr.Instance.getRandomItem(roleIndex));
            // Only element 0 of the dispatched award list is recorded, and its id is what the
            // remaining count is looked up by.
            treasureRecord.AddRecord(TreasureContent.Create(data.PropModelName,tempVal[0],RoleCollectSystem.Instance.GetLessCount(tempVal[0].id)));
        }
        // True only if this call opened at least one treasure, because the queue was emptied at
        // the start.
        return treasureRecord.HasRecord();
    }

    /// <summary>
    /// Returns null when nothing is queued; otherwise removes and returns the oldest entry.
    /// </summary>
    public TreasureContent PropTreasureRecord()
    {
        if (!treasureRecord.HasRecord())
        {
            return null;
        }
        return treasureRecord.GetTreasureElem();
    }

    public override string ToString()
    {
        return "treasureCount : \n" + treasureCount.ToString() + '\n' + "treasureContents : \n" + treasureRecord.ToString();
    }
    /// <summary>
    /// Non-prop items return false without consulting RoleCollectSystem.
    /// </summary>
    private bool HasUnlockRole(BaseItem item)
    {
        if (!ItemTypeTools.isProp(item.type))
        {
            return false;
        }
        return RoleCollectSystem.Instance.HasUnlock(item.id);
    }
}

/// <summary>
/// Holds one opened box: its name, the awarded item and the remaining count. ToString joins the
/// three with semicolons.
/// </summary>
public class TreasureContent
{
    public string boxName;
    public BaseItem item;
    public int lessNum;

    internal static TreasureContent Create(string bName, BaseItem item, int lessNum)
    {
        TreasureContent tempVal = new TreasureContent();
        tempVal.boxName = bName;
        tempVal.item = item;
        tempVal.lessNum = lessNum;
        return tempVal;
    }

    public override string ToString()
    {
        return boxName + ";" + item.ToString() + ";" + lessNum;
    }
}

namespace NSCollectAndOpenTreasure
{
    /// <summary>
    /// First-in, first-out queue on a List. Taking an element removes index 0, which shifts the
    /// remaining entries down.
    /// </summary>
    class TreasureContentRecord
    {
        List<TreasureContent> recordList = new List<TreasureContent>();

        public bool HasRecord()
        {
            return recordList.Count > 0;
        }

        public TreasureContent GetTreasureElem()
        {
            if (!HasRecord())
            {
                return null;
            }
            var result = recordList[0];
            recordList.RemoveAt(0);
            return result;
        }

        public void AddRecord(TreasureContent elem)
        {
            recordList.Add(elem);
        }

        public void ClearRecords()
        {
            recordList.Clear();
        }

        public override string ToString()
        {
            // One line per entry, in queue order, each ending with a newline.
            System.Text.StringBuilder buffer = new System.Text.StringBuilder(1024);
            for (int i = 0; i < recordList.Count; ++i)
            {
                buffer.Append(recordList[i].ToString());
                buffer.Append('\n');
            }
            return buffer.ToString();
        }
    }
}
