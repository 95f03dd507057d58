/*
 * Turns rows of string fields into MixInfo recipes and looks them up by product index and mix
 * count. reset parses each row into listMixInfo. initDict then groups the recipes by _productIndex
 * and sorts each group by level. The lookup methods read only __dict, so they need initDict to
 * have run first, because __dict starts as null. A mix count "time" is 1-based, so count n maps to
 * position n-1 in its group.
 */
using Assets.Scripts.gamelogic.script;
using System.Collections.Generic;

[System.Serializable]
public class MixInfo
{
    public enum Product
    {
        None = 0,
        Magnet,
        Meteorolite,
        Bandage,
        WoodenCar,
        RocketCar,
        PetCar,
        WoodenBridge,
        WoodCollect,
        IronCollect,
        StoneCollect,
        RopeCollect
    }

    [System.Serializable]
    public  class MixComponent
    {
        public ComponentMgr.ComponentType type;
        public int Count;
    }

    public string name;
    public int _productIndex;

    public List<MixComponent> listMixComponent;

    public int level = 1;

    /// <summary>
    /// Fields are used in order: name, product index, component spec, level. The component spec is
    /// either "-1" or four "type,count" pairs joined by ';', e.g. "1,2;3,1;4,5;6,1".
    /// </summary>
    public static MixInfo Parse(List<string> list)
    {
        MixInfo mixInfo = new MixInfo();

        mixInfo.name = list[0];
        mixInfo._productIndex = int.Parse(list[1]);

        // When the spec is "-1", listMixComponent stays null, and GetTypeCount then returns 0 for
        // every type.
        if (list[2] != "-1")
        {
            string[] mixMaterialStrList = list[2].Split(new char[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries);
            // Empty pieces are dropped before counting, so a trailing ';' is fine, but "1,2;3,4"
            // gives 2 pieces and makes Parse return null.
            if (mixMaterialStrList.Length != 4)
            {
                Debugger.LogError("MixComponent needs 4 fields! -> " + list[2]);
                return null;
            }

            mixInfo.listMixComponent = new List<MixComponent>();
            foreach (var entry in mixMaterialStrList)
            {
                string[] comp = entry.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);

                MixComponent mixComponent = new MixComponent();
                mixComponent.type = (ComponentMgr.ComponentType)int.Parse(comp[0]);
                mixComponent.Count = int.Parse(comp[1]);

                mixInfo.listMixComponent.Add(mixComponent);
            }
        }


        mixInfo.level = int.Parse(list[3]);
        return mixInfo;
    }

}

public class ConfigMix : AbstractConfig
{
    /// <summary>
    /// Maps a product index to its recipes, sorted by ascending level once initDict has run.
    /// </summary>
    private	Dictionary<int, List<MixInfo>> __dict = null;
    [UnityEngine.SerializeField]
    private List<MixInfo> listMixInfo = null;

    #region AbstractConfig overrides
    public override void reset(List<List<string>> data)
    {
        // A row that Parse rejects is stored as null here, and initDict skips it.
        listMixInfo = new List<MixInfo>();
        foreach (List<string> mixString in data)
            listMixInfo.Add(MixInfo.Parse(mixString));
    }
    protected override void generalList()
    {
    }
    protected override void initDict()
    {
        __dict = new Dictionary<int, List<MixInfo>>();

        if (listMixInfo == null)
            return;

        foreach (var listInfo in listMixInfo)
        {
            if (listInfo == null)
                continue;
            int productIndex = listInfo._productIndex;
            if (!__dict.ContainsKey(productIndex))
                __dict[productIndex] = new List<MixInfo>();

            __dict[productIndex].Add(listInfo);
        }

        foreach (var mixList in __dict.Values)
        {
            // With levels 3,1,2 the order becomes 1,2,3, so time 2 gets the level-2 recipe.
            mixList.Sort((a,b)=>{ return a.level.CompareTo(b.level); });
        }

    }
    #endregion

    public MixInfo ReturnMixInfo(int index, int time)
    {
        MixInfo mixinfo = null;

        //如果取得次数比最大次数还要大
        if (time > MaxMixTime(index))
        {
            UnityEngine.Debug.LogError("out maxNum time :: "+index);
            return mixinfo;
        }

        // A time of zero or less gives null. The earlier check already caps the upper bound, so
        // with 3 recipes time 3 reads position 2.
        if (__dict.ContainsKey(index) && time > 0)
        {
            time = UnityEngine.Mathf.Clamp(time, 1, __dict[index].Count);
            mixinfo = __dict[index][time - 1];
        }
            

        return mixinfo;
    }

    //返回该项目最大次数
    public int MaxMixTime(int index)
    {
        int num = 0;
        if (__dict.ContainsKey(index))
        {
            num = __dict[index].Count;
        }

        return num;
    }

    /// <summary>
    /// An unknown index has a maximum of 0, so any non-negative count counts as at maximum.
    /// </summary>
    public bool IsMixAtMaxTime(int index, int iCurTime)
    {
        return iCurTime >= MaxMixTime(index);
    }

    /// <summary>
    /// time must lie between 1 and the group's recipe count, because it is used directly as a
    /// position.
    /// </summary>
    public int GetTypeCount(int index, int time, ComponentMgr.ComponentType type)
    {
        if (__dict.ContainsKey(index))
        {
            if (__dict[index][time - 1].listMixComponent == null)
                return 0;
            foreach (var component in __dict[index][time - 1].listMixComponent)
            {
                if (component.type == type)
                    return component.Count;
            }
        }
        return 0;
    }

    /// <summary>
    /// Returns the stored sorted list itself, or null for an unknown index.
    /// </summary>
    public List<MixInfo> getItemList(int index)
    {
        List<MixInfo> list = null;
        bool success = __dict.TryGetValue(index, out list);
        return success ? list : null;
    }
}
