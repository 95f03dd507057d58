/*
 * Singleton front for an IntValueEncryptTable: a caller takes a uid from RequireUid and then
 * reads, sets, adds to or removes the int stored under it. Init loads stored player data into the
 * table. Purge drops the instance, so the next Instance access builds a new, unloaded table.
 */
using NSIntValueEncrypt;
using System.Collections.Generic;

/// <summary>
/// IntEncrptSystem.
/// 采用UID机制简化对int的保护与存取操作.
/// 请在前期避免对IntEncrptUID.SeedNextUID的直接操作.
/// </summary>
public class IntEncrptSystem : ISubModule, IPurge, IUpdate
{
    private static IntEncrptSystem s_instance;
    private IntValueEncryptTable utilisObject = new IntValueEncryptTable();

    protected IntEncrptSystem ()
    { }
    public static IntEncrptSystem Instance
    {
        get
        {
            if (s_instance == null)
                s_instance = new IntEncrptSystem();
            return s_instance;
        }
    }

    public void Init ()
    {
        utilisObject.LoadPlayerData();
    }

    public void Update ()
    {}

    public void Purge ()
    {
        s_instance = null;
    }

    public void Start ()
    {

    }

    public uint RequireUid ()
    {
        return utilisObject.RequireUid();
    }

    public int GetRealValue (uint uid)
    {
        return utilisObject.GetRealValue(uid);
    }

    public void SetRealValue (uint uid, int realValue)
    {
        utilisObject.SetRealValue(uid, realValue);
    }

    public void AddRealValue (uint uid, int addValue)
    {
        int curValue = GetRealValue(uid);
        // int.MinValue from GetRealValue counts as no value, so adding starts from 0: adding 5 to
        // an unset uid stores 5.
        if (curValue == int.MinValue)
        {
            curValue = 0;
        }
        // Unchecked int addition, so a sum past int.MaxValue wraps to a negative number.
        curValue += addValue;
        SetRealValue(uid, curValue);
    }

    public void Remove (uint uid)
    {
        utilisObject.Remove(uid);
    }

    public void LoadPlayerData ()
    {
        utilisObject.LoadPlayerData();
    }
    public void PrePurge ()
    {
    }
}
