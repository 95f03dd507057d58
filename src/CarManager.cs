/*
 * Keeps the player's owned cars as a map from car index to level, plus the car in use and the car
 * being previewed, in one lazily created singleton. LoadCarStatus must run first. It builds
 * dicCars, grants the default car on a fresh game, and merges the string saved by SaveCarStatus,
 * which every ownership or level change rewrites. Car rows come from the ConfigCarData table.
 * Stage and shop views are told to show, add or hide cars through carEventDict events carrying a
 * zero vector.
 */
using UnityEngine;
using System.Linq;

/// <summary>
/// 只需要保存当前选择的车子，其他的需要保存
/// 车子商店的增删减
/// </summary>
public class CarManager
{
    public enum CarEventID{       
        addCar,                 //到舞台上加一个当前选中的车(预览)
        showCar,                //显示车子选择的详情
        HideCarOnStage,         //舞台上的车子都隐藏
    }

    public enum VehicleType
    {
        RocketFire = 2,
        MonsterPet = 5,
    }

    private const string Key_CarStatus = "Key_CarStatus";
    private const string Key_CarBeforeIndex = "Key_CarBeforeIndex";

    private static CarManager _instance;
    /// <summary>
    /// Null until LoadCarStatus runs; every member that indexes it depends on that call.
    /// </summary>
    public System.Collections.Generic.Dictionary<int, int> dicCars;    //key:index  value:level KEY：index  VALUE:LEVEL

    private ConfigCarData configCar;

    private int defaultCarIndex = 1;           //默认的车子index

    private int _curCarIndex;       //当前使用车子的index
    /// <summary>
    /// -1 means no preview has been chosen yet, so ShowCarIndex falls back to the current car.
    /// </summary>
    private int _showCarIndex = -1;       //预览的车子的idex

    //事件中心 provide all 
    private EventDictionary<CarEventID, Vector3> mCarEventDict;


    private CarManager()
    {
        // Reads the config on the first Instance access, so the setup config must be loaded by
        // then.
        configCar = Global.Instance.setupMgr.configList.carDataList;
    }

    public int CurCarIndex {
        get 
        {
            // Zero counts as unset: the first key in the dictionary's enumeration order becomes
            // current and is kept.
            if (_curCarIndex == 0 && dicCars.Count > 0)
            { 
                _curCarIndex = dicCars.Keys.First(); 
            }
            return _curCarIndex; 
        }
        set
        {
            _curCarIndex = value;
        }
    }

    public static CarManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new CarManager();
            }
            return _instance;
        }
    }

    #region API

    /// <summary>
    /// 保存已拥有车辆的状态
    /// </summary>
    public void SaveCarStatus()
    {
        // The format is "current:" followed by "index, level;" per car; e.g. current 3 with cars
        // {1:2, 3:1} saves "3:1, 2;3, 1;". The current index is also stored on its own under
        // Key_CarBeforeIndex.
        System.Text.StringBuilder sb = new System.Text.StringBuilder();

        //保存当前使用的车辆
        sb.Append(string.Format("{0}:",_curCarIndex));
        //车辆的状态
        foreach (var item in dicCars)
        {
            sb.Append(string.Format("{0}, {1};", item.Key, item.Value));
        }

        PlayerData.SetInt(Key_CarBeforeIndex,_curCarIndex);
        PlayerData.SetString(Key_CarStatus, sb.ToString());
    }
    
    /// <summary>
    /// 加载已拥有车辆的状态
    /// </summary>
    public void LoadCarStatus()
    {
        dicCars = new System.Collections.Generic.Dictionary<int, int>();
        // When the first-enter flag is not set, the default car is added at level 1 and saved
        // before the stored string is read.
        if (!PlayerData.GetBool(SceneGen.TheFirstEnterGame))
        {
            AddCar(defaultCarIndex);
        }

        string data = PlayerData.GetString(Key_CarStatus);
        Debug.LogError("carData:" + data);
        // checkExist is true, so a car that is already present keeps its level instead of throwing
        // on a duplicate key.
        ParseCarByString(data, ref dicCars, true);
    }

    /// <summary>
    /// 是否拥有车辆 并且等级必须大于 IcarLevel
    /// </summary>
    public bool isOwnCar(int iIndex, int IcarLevel)
    {
        // Owning a car at a higher level also satisfies a lower requirement.
        return dicCars.ContainsKey(iIndex) && dicCars[iIndex] >= IcarLevel;
    }

    /// <summary>
    /// 增加车辆-等级为1级
    /// </summary>
    /// <param name="iCarIndex"></param>
    public void AddCar(int iCarIndex)
    {
        // Does nothing if the car is already current or has no level 1 row in the config; an
        // already owned car keeps its level but becomes current.
        if (iCarIndex != _curCarIndex)
        {
            if (configCar.GetCarInfo(iCarIndex, 1) != null)
            {
                if (!dicCars.ContainsKey(iCarIndex))
                {
                    dicCars.Add(iCarIndex, 1);
                }
                _curCarIndex = iCarIndex;
                SaveCarStatus();
            }
        }
        
    }

    /// <summary>
    /// if已拥有-显示车辆 else显示车辆预览
    /// </summary>
    public void Switch(int iCarIndex)
    {
        if (configCar.GetCarInfo(iCarIndex, 1) != null)
        {
            _showCarIndex = iCarIndex;

            // Previewing an owned car records the current index under Key_CarBeforeIndex; an
            // unowned car is only previewed.
            if (isOwnCar(_showCarIndex, 1))
            {
                PlayerData.SetInt(Key_CarBeforeIndex, _curCarIndex);
            }

            //发送事件 
            this.carEventDict.Execute(CarEventID.showCar, Vector3.zero);
        }
    }

    /// <summary>
    /// 购买车辆 替换已经拥有的车辆
    /// </summary>
    public void BuyCar(int ICarIndex)
    {
        // Follows the same ownership path as AddCar, then tells the stage to show the car.
        if (ICarIndex != _curCarIndex)
        {//不是buy当前的车辆
            if (configCar.GetCarInfo(ICarIndex, 1) != null)
            {
                if (!dicCars.ContainsKey(ICarIndex))
                {
                    dicCars.Add(ICarIndex, 1);
                }
                _curCarIndex = ICarIndex;
                SaveCarStatus();

                //发送事件 
                this.carEventDict.Execute(CarEventID.showCar, Vector3.zero);//点击购买时
            }
        }
    }

    private void ParseCarByString(string data, ref System.Collections.Generic.Dictionary<int, int> dic, bool checkExist)
    {
        if (data == null || data.Length == 0)
        {
            return;
        }
        // "3:1, 2;3, 1;" gives ["3", "1, 2;3, 1;"]. With two parts, the current index comes from
        // Key_CarBeforeIndex rather than the string; a string with no colon is read as the car
        // list alone.
        string[] s1 = data.Split(new char[] { ':' }, System.StringSplitOptions.RemoveEmptyEntries);      //为了拿最开始保存的车辆
        string ss = string.Empty;
        if (s1.Length >= 2)
        {
            _curCarIndex = PlayerData.GetInt(Key_CarBeforeIndex, 0);
            ss = s1[1];
        }
        else 
        {
            ss = s1[0];
        }
      
        if (ss == null) return;
        string[] ss1 = ss.Split(new char[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries);
        foreach (string ss2 in ss1)
        {
            // "1, 2" splits into "1" and " 2"; int.Parse accepts the surrounding spaces, but a
            // non-numeric field throws FormatException.
            string[] ss3 = ss2.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
            if (ss3.Length >= 2)
            {
                int carId = int.Parse(ss3[0]);
                int level = int.Parse(ss3[1]);
                if (!checkExist || !dic.ContainsKey(carId))
                {
                    dic.Add(carId, level);
                }
            }
        }
    }


    #endregion
    
    /// <summary>
    /// 获取 当前/预览的 玩家车辆信息
    /// </summary>
    public CarInfo getCarInfo() {
        // Reading CurCarIndex may fix the current car to the first owned key; the result is null
        // when that car is not owned.
        if (isOwnCar(CurCarIndex, 1))
        {
            return configCar.GetCarInfo(CurCarIndex, dicCars[CurCarIndex]);
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// 展示 当前的 玩家车辆信息
    /// </summary>
    public void ShowOwnCar()
    {
        this.carEventDict.Execute(CarEventID.showCar, Vector3.zero);   //点击游戏里面展示车子时
    }

    /// <summary>
    /// 跑酷里保留之前的车子
    /// </summary>
    public void ShowRunCar()
    {
        this.carEventDict.Execute(CarEventID.addCar, Vector3.zero);  //点击购买时
    }

    /// <summary>
    /// 获得预览车辆
    /// </summary>
    public int ShowCarIndex
    {
        get {
            if (_showCarIndex == -1) {
                _showCarIndex = CurCarIndex;
            }

            return _showCarIndex; 
        }
        set
        {
            _showCarIndex = value; 
        }
    }

    /// <summary>
    /// 隐藏舞台上所有车辆
    /// </summary>
    public void HideCarOnStage()
    {
        this.carEventDict.Execute(CarEventID.HideCarOnStage, Vector3.zero);         //取消商店的面板时 隐藏舞台上所有车辆
    }

    /// <summary>
    /// 升级
    /// </summary>
    /// <param name="ICarIndex"></param>
    public void CarLevUp(int ICarIndex)
    {
        // The car must already be owned, because the dictionary indexer throws for a missing key;
        // at max level this only re-saves.
        if (!configCar.IsCarAtMaxLevel(ICarIndex, dicCars[ICarIndex]))
        {//不是最大级
            dicCars[ICarIndex]++;
        }
        
        SaveCarStatus();
    }

    /// <summary>
    /// 指定的车辆是否到达最大级别
    /// </summary>
    public bool IsCarAtMaxLevel(int ICarIndex)
    {
        return configCar.IsCarAtMaxLevel(ICarIndex, dicCars[ICarIndex]);
    }

    /// <summary>
    /// 拥有的车辆等级
    /// </summary>
    public int GetOwnCarLev(int index)
    {
        if (dicCars.ContainsKey(index))
        {
            return dicCars[index];    
        }
        else
        {
            // Zero means not owned, since owned cars start at level 1.
            return 0;
        }
    }

    /// <summary>
    /// 指定index换level的的车辆
    /// </summary>
    public CarInfo GetCarInfo(int index, int level)
    {
        // Returns the row only if the player owns that car at or above the requested level.
        if (isOwnCar(index, level))
        {
            return configCar.GetCarInfo(index, level);
        }
        else
        {
            return null;
        }
    }

    public CarInfo GetCarInfoIgnoreOwn(int index, int level)
    {
        return configCar.GetCarInfo(index, level);
    }

    #region 事件

    /// <summary>
    /// 事件
    /// </summary>
    public EventDictionary<CarEventID, Vector3> carEventDict
    {
        get {
            // Created on first use, so listeners can register before any event fires.
            if (mCarEventDict == null) {
                mCarEventDict = EventDictionary<CarEventID, Vector3>.Create();
            }

            return mCarEventDict;
        }
    }

    #endregion
}
