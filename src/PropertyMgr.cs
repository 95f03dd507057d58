/*
 * Manages per-role skill properties. PropertyMgr caches one Properties per role uid, and
 * Properties lazily builds one PropertyData for each skill index in the role data. Each
 * PropertyData then lazily fetches the SkillInfo for the role's current level of that skill. Levup
 * checks that the role is purchased and the skill is not at max level, then pays through
 * ExpendMgr. On success it raises the skill level, clears the cached SkillInfo, and notifies the
 * events dictionary and OnPropertyLevUp. Purge only clears the singleton, so the next Instance
 * access starts with an empty cache.
 */
using System;
using System.Collections.Generic;

public class PropertyData
{
    private SkillInfo mData;
    protected PropertyData(uint rUid, int pIndex)
    {
        roleUid = rUid;
        propertyIndex = pIndex;
    }
    public uint roleUid { get; protected set; }
    public static PropertyData Create(uint rUid, int pindex)
    {
        return new PropertyData(rUid, pindex);
    }
    /** 技能等级是不确定的 每次都应该取当前等级的实际数据 */
	public SkillInfo data
    {
        get
        {
            // The cached SkillInfo is kept until OnPropLevUp clears it, so level changes made any
            // other way are not seen.
            if (mData == null)
                mData = GetSkillInfo(roleUid, propertyIndex);
            return mData;
        }
    }

    public BasePrice[] upgradeCost { get { return data.upgradeCost; } }
    public int propertyIndex { get; protected set; }
    public void OnPropLevUp()
    {
        ResetData();
    }
    private void ResetData()
    {
        mData = null;
    }

    private static SkillInfo GetSkillInfo(uint roleUid, int propertyIndex)
    {
        var level = SkillManager.Instance.GetRoleSkillLevel(roleUid, propertyIndex);
        // Levels of 0 or less are looked up as level 1.
        if (level <= 0) level = 1;
        var skill = SkillManager.Instance.GetSkillInfo(propertyIndex, level);
        return skill;
    }
}
public class Properties
{
	PropertyData[] mProperties;
    int[] mPropertiesIndex;
    private uint roleUid;
	protected Properties(uint uid, int[] propertiesIndex)
	{
        roleUid = uid;
		mPropertiesIndex = propertiesIndex;
	}
	public static Properties Create(uint uniqId, int[] propertiesIndex)
	{
        // Returns null for uid 0 or for a null or empty index list, and GetProperties caches that
        // null as well.
        if (uniqId <= 0 || propertiesIndex == null || propertiesIndex.Length == 0)
        {
            return null;
        }
		return new Properties(uniqId, propertiesIndex);
    }
    public uint roleUniqId { get { return roleUid; } }
	public int Count
	{
		get {
            if (mPropertiesIndex == null)
                return 0;
            return mPropertiesIndex.Length; 
        }
	}
	public PropertyData this[int index]
	{
		get
		{
			if (mProperties == null)
				mProperties = CreateProperties();
			// The array is built on first access, and index must be below Count or the access
			// throws.
			return mProperties[index];
		}
	}
    private PropertyData[] CreateProperties()
    {
        int count = Count;
        PropertyData[] props = new PropertyData[count];
        for (int i = 0; i < count; i++)
        {
            props[i] = PropertyData.Create(roleUid, mPropertiesIndex[i]);
        }
        return props;
    }
}
public class PropertyMgr : IPurge
{
	private static PropertyMgr s_instance;
    public Action<PropertyData> OnPropertyLevUp;
	protected PropertyMgr()
	{
		events = EventDictionary<PropertyData, PropertyData>.Create();
	}
	public EventDictionary<PropertyData, PropertyData> events { get; protected set; }
	public Properties GetProperties(uint rUid)
	{
        Properties props = null;
        if (s_Cache.TryGetValue(rUid, out props))
            return props;
        props = CreateProperty(rUid);
        // Entries stay cached for the life of this instance and are not refreshed here.
        s_Cache.Add(rUid, props);
		return props;
	}
    Dictionary<uint, Properties> s_Cache = new Dictionary<uint, Properties>();
	private static Properties CreateProperty(uint ruid)
	{
        var roleInfo = RoleManager.Instance.GetRoleData(ruid);
        return Properties.Create(ruid, roleInfo.propertyIndexs);
	}
	public static PropertyMgr Instance
	{
		get {
			if (s_instance == null)
				s_instance = new PropertyMgr();	
			return s_instance;
		}
	}

    public void Init()
    {
        PurgeMgr.Regist(this);
    }
	public void Purge()
	{
		s_instance = null;
	}

    /** 购买对象属性 并且使用 ExpendMgr 购买 */
    public void Levup(PropertyData property)
    {
        var ruid = property.roleUid;
        var isPurchased = RoleManager.Instance.IsAvatarPurchased(ruid);
        if (!isPurchased)
        {
            return;
        }
        var skillInfo = property.data;
        var single = skillInfo.IsSkillAtMaxLevel(); /** 属性已经满级不能升级了 */
        if (single) return;
        // Only the first upgradeCost entry is charged.
        ExpendMgr.instance.Buy(UmengItem.SkillLevUp, property.upgradeCost[0], (bSucceed) =>
            {
                if (!bSucceed)
                {
                    return;
                }
                /** 购买成功 技能等级增加一级 */
                SkillManager.Instance.OnRoleSkillLevelUp(ruid, property.propertyIndex);
                /** 重置 property 数据缓存 */
                property.OnPropLevUp();
                // Listeners run after the cache reset, so reading property.data gives the new
                // level's info.
                events.Execute(property, property);
                if (OnPropertyLevUp != null)
                {
                    OnPropertyLevUp(property);
                }
                // skillInfo is the object fetched before the level up, not the refreshed data.
                UMengAPI.RoleSkillLevUp(skillInfo.name, skillInfo.level);
            }, false);
    }
    public void PrePurge()
    {
        
    }


}
