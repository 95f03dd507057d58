/*
 * Keeps the player's counts of four building materials and the levels of two cars in a lazily
 * created singleton. The constructor takes the mix recipe config from Global.Instance.setupMgr and
 * then loads every value from PlayerData, so Global must be set up before the first Instance
 * access. AddComponent and AddComponentCarLevel change a field and write it straight back to
 * PlayerData, which keeps memory and storage in step. The spend and mix methods compare the stocks
 * against requested or recipe amounts, and the remaining methods pass index and level lookups
 * through to mixConfig.
 */
using System.Collections.Generic;

public class ComponentMgr
{

    

    /// <summary>
    /// These strings are the PlayerData keys read in Init and written on each change; editing one
    /// detaches it from values already saved under the old string.
    /// </summary>
    const string Key_Wood = "keyWood";
    const string Key_Iron = "keyIron";
    const string Key_Stone = "keySton";
    const string Key_Rope = "keyRope";

    const string Key_Car_Pet = "keyCar_Pet";
    const string Key_Car_Rocket = "keyCar_Roctet";

    /// <summary>
    /// Only Wood through Rope are matched by the switches below, so None changes nothing and maps
    /// to an empty sprite name.
    /// </summary>
    public enum ComponentType
    {
        None = 0,
        Wood = 1,
        Iron = 2,
        Stone = 3,
        Rope = 4,
        
    }

    /// <summary>
    /// The values are explicit and not consecutive; only these two are matched in
    /// AddComponentCarLevel and IsMixCarAtMaxLevel.
    /// </summary>
    public enum ComponentCarType
    {
        CarRocket = 2,
        CarPet = 5,
    }
    

    public ConfigMix mixConfig;

    private static ComponentMgr _instance;
    private int _woodNum;
    private int _ironNum;
    private int _stoneNum;
    private int _ropeNum;

    private int _carPetLevel;
    private int _carRocketLevel;

    /// <summary>
    /// Private, so the only instance comes from the Instance getter; mixConfig is assigned before
    /// Init runs.
    /// </summary>
    private ComponentMgr()
    {
        mixConfig = Global.Instance.setupMgr.configList.mixConfig;
        Init();


    }

    public static ComponentMgr Instance
    {
        get
        {

            if (_instance == null)
            {

                _instance = new ComponentMgr();

            }
            return _instance;
        }


    }

    void Init()
    {
        // Each key is read with 0 passed as the fallback value.
        _woodNum = PlayerData.GetInt(Key_Wood, 0);
        _ironNum = PlayerData.GetInt(Key_Iron, 0);
        _stoneNum = PlayerData.GetInt(Key_Stone, 0);
        _ropeNum = PlayerData.GetInt(Key_Rope, 0);

        //默认从螃蟹车之上继续不会出功能性问题
        _carPetLevel = PlayerData.GetInt(Key_Car_Pet, 0);
        _carRocketLevel = PlayerData.GetInt(Key_Car_Rocket, 0);

    }


    public int woodNum
    {

        get{
            return _woodNum;
        }
    }

    public int ironNum
    {

        get{
            return _ironNum;
        }
    }

    public int stoneNum
    {

        get{
            return _stoneNum;
        }
    }

    public int ropeNum
    {

        get{
            return _ropeNum;
        }

    }

    public int carPetLevel
    {
        get
        {
            return _carPetLevel;
        }
    }

    public int carRocketLevel
    {

        get
        {
            return _carRocketLevel;
        }
    }

    



    /// <summary>
    /// 增加制造部件
    /// 正数为添加
    /// 负数为消耗
    /// </summary>
    /// <param name="type"></param>
    /// <param name="num"></param>
    public void AddComponent(ComponentType type,int num)
    {

        // Counts are not clamped: wood 3 with num -5 stores -2. Types outside Wood to Rope fall
        // through, and nothing is saved for them.
        switch (type)
        {
            case ComponentType.Wood:
                _woodNum += num;
                PlayerData.SetInt(Key_Wood, _woodNum);
                break;
            case ComponentType.Iron:
                _ironNum += num;
                PlayerData.SetInt(Key_Iron, _ironNum);
                break;
            case ComponentType.Stone:
                _stoneNum += num;
                PlayerData.SetInt(Key_Stone, _stoneNum);
                break;
            case ComponentType.Rope:
                _ropeNum += num;
                PlayerData.SetInt(Key_Rope, _ropeNum);
                break;

        }
         
    }

    public bool SpendComponent(ComponentType type, int num)
    {
        bool flag = false;
        switch (type)
        {
            case ComponentType.Wood:
                if (num > _woodNum)
                {
                    flag = false;
                }
                else
                {
                    
                }
                break;
            case ComponentType.Iron:
                if (num > _ironNum)
                {
                    flag = false;
                }
                else
                {
                    
                }
                break;
            case ComponentType.Stone:
                if (num > _stoneNum)
                {
                    flag = false;
                }
                else
                {
                    
                }
                break;
            case ComponentType.Rope:
                if (num > _ropeNum)
                {
                    flag = false;
                }
                else
                {
                    
                }
                break;

        }

        if (flag)
        {
            AddComponent(type, -num);
            return true;
        }
        else
        {
            return false;
        }


    }

    /// <summary>
    /// 批量消耗
    /// </summary>
    /// <param name="woodNum"></param>
    /// <param name="ironNum"></param>
    /// <param name="stoneNum"></param>
    /// <param name="ropeNum"></param>
    /// <param name="isSpend"></param>
    /// <returns></returns>
    public bool SpendComponent(int woodNum,int ironNum,int stoneNum,int ropeNum,bool isSpend = false)
    {

        bool flag = false;

        // All four amounts must be covered or nothing changes. With stocks 5,2,0,1, a request of
        // 3,2,0,0 passes, and with isSpend set it leaves 2,0,0,1.
        if (woodNum <= _woodNum && ironNum <= _ironNum && stoneNum <= _stoneNum && ropeNum <= _ropeNum)
        {
            flag = true;
            // When isSpend is false this only answers whether the player can afford the amounts.
            if (isSpend)               //如果真正消耗
            {
                AddComponent(ComponentType.Wood, -woodNum);
                AddComponent(ComponentType.Iron, -ironNum);
                AddComponent(ComponentType.Stone, -stoneNum);
                AddComponent(ComponentType.Rope, -ropeNum);
            }
            
        }


        return flag;

    }

    /// <summary>
    /// level defaults to 1, so a plain call raises the chosen car by one, and the new level is
    /// saved immediately.
    /// </summary>
    public void AddComponentCarLevel(ComponentCarType carType, int level = 1)
    {
        switch (carType)
        {
            case ComponentCarType.CarPet:
                _carPetLevel += level;
                PlayerData.SetInt(Key_Car_Pet, _carPetLevel);
                break;
            case ComponentCarType.CarRocket:
                _carRocketLevel += level;
                PlayerData.SetInt(Key_Car_Rocket, _carRocketLevel);
                break;

        }

  
    }

    /// <summary>
    /// 制造物品
    /// </summary>
    /// <param name="index">物品类型</param>
    /// <param name="time">要制作物品的等级</param>
    /// <returns></returns>
    public bool MixComponent(int index, int time)
    {

        MixInfo mixInfo = mixConfig.ReturnMixInfo(index, time);

        List<MixInfo.MixComponent> materialMix = new List<MixInfo.MixComponent>();

        // Recipe amount of each material for item index and level time, read from mixConfig.
        int _woodnum = mixConfig.GetTypeCount(index, time, ComponentType.Wood);
        int _ironnum = mixConfig.GetTypeCount(index, time, ComponentType.Iron);
        int _stonenum = mixConfig.GetTypeCount(index, time, ComponentType.Stone);
        int _ropenum = mixConfig.GetTypeCount(index, time, ComponentType.Rope);

        // Same all-or-nothing test as the batch SpendComponent. The true that is returned does not
        // depend on what the four SpendComponent calls return.
        if (_woodNum >= _woodnum && _ironNum >= _ironnum && _stoneNum >= _stonenum && _ropeNum >= _ropenum)
        {
            SpendComponent(ComponentType.Wood, _woodnum);
            SpendComponent(ComponentType.Iron, _ironnum);
            SpendComponent(ComponentType.Stone, _stonenum);
            SpendComponent(ComponentType.Rope, _ropenum);
            return true;
        }
        else
        {
            return false;
        }
        

        
        
    } // endf function

    /// <summary>
    /// Pass-through to mixConfig; level is forwarded as the time argument of ReturnMixInfo.
    /// </summary>
    public MixInfo GetMixInfo(int index , int level)
    {
        return mixConfig.ReturnMixInfo(index, level);
    }
    public List<MixInfo> getMixItms(int index)
    {
        return mixConfig.getItemList(index);
    }

    /// <summary>
    /// Checks the car's saved level against mixConfig using the literal item indices 6 and 5. Any
    /// other car value returns false.
    /// </summary>
    public bool IsMixCarAtMaxLevel(ComponentCarType cartype)
    {
        bool isRet = false;

        switch (cartype)
        {

            case ComponentCarType.CarPet:
                isRet = mixConfig.IsMixAtMaxTime( 6, carPetLevel);
                break;
            case ComponentCarType.CarRocket:
                isRet = mixConfig.IsMixAtMaxTime( 5, carRocketLevel);
                break;

        }


        
        
        return isRet;
    }

    public class MixTime
    {
        public ComponentType type;
        public int time;

    }



    /// <summary>
    /// Maps a material to its sprite name; None or any unmatched value returns string.Empty.
    /// </summary>
    public string GetSpriteNameByType(ComponentType type)
    {
        string spriteName = string.Empty;

        switch(type)
        {

            case ComponentType.Iron:
                spriteName = "tiekuai";
                break;

            case ComponentType.Rope:
                spriteName = "shengsuo";
                break;

            case ComponentType.Stone:
                spriteName = "shikuai";
                break;

            case ComponentType.Wood:
                spriteName = "mukuai";
                    break;
        }

        return spriteName;
    }



}
