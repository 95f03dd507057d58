/*
 * Keeps the player's owned pets as a map from pet index to level, saves it through PlayerData and
 * tells listeners about changes through an event dictionary. LoadPetStatus must run before the
 * other members, because it creates dicPets. Its parser also restores the current pet from a
 * separate saved key. Adding or buying a pet checks it against the pet config, records it at level
 * 1 if new, saves and raises ShowPetOnStage. The displayed pet can differ from the current one and
 * falls back to it while unset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PetManager
{
    private const string Key_PetStatus = "PetStatus";
    private const string Key_PetBeforeIndex = "PetBeforeIndex";

    public enum EventCode
    {
        ChangePet = 0,
        ShowPetOnStage,
        HidePetOnStage,
    }

    private static PetManager _instance;
    public Dictionary<int, int> dicPets;
    private ConfigPet configPet;
    /// <summary>
    /// Zero means no current pet has been chosen; in that case CurPetIndex adopts the first owned
    /// key.
    /// </summary>
    private int _curPetIndex = 0;
    /// <summary>
    /// -1 means unset; in that case ShowPetIndex falls back to the current pet.
    /// </summary>
    private int _showPetIndex = -1;

    private PetManager()
    {
        // Reads the pet config once from the global setup, so Global must be ready on the first
        // Instance access.
        configPet = Global.Instance.setupMgr.configList.configPet;        
    }

    public static PetManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new PetManager();
            }
            return _instance;
        }
    }

    public void LoadPetStatus()
    {
        // Replaced on each load, so any unsaved in-memory changes are dropped before parsing.
        dicPets = new Dictionary<int, int>();

        string info = PlayerData.GetString(Key_PetStatus, string.Empty);
        Debug.Log("PetData:"+info); 
        ParsePetByString(info, ref dicPets, true);
    }

    /// <summary>
    /// Writes the same string format as SavePetStatus but with the given index, and leaves the
    /// separate current-pet key untouched.
    /// </summary>
    void saveTemp(int Index)
    {
        string info = string.Format("{0}:", Index);

        foreach (KeyValuePair<int, int> item in dicPets)
        {
            info += string.Format("{0}, {1};", item.Key, item.Value);
        }
        PlayerData.SetString(Key_PetStatus, info);
    }
    public void SavePetStatus()
    {
        // The format is the current index and a colon, then "key, level;" for each pet. For
        // example, current pet 2 owned at level 3 gives "2:2, 3;".
        string info = string.Format("{0}:", _curPetIndex);

        foreach (KeyValuePair<int, int> item in dicPets)
        {
            info += string.Format("{0}, {1};", item.Key, item.Value);
        }
        PlayerData.SetInt(Key_PetBeforeIndex, _curPetIndex);
        PlayerData.SetString(Key_PetStatus, info);
    }

    public bool isOwnPet(int iPetIndex, int iPetLevel)
    { 
        // A pet counts as owned when it is present at the asked level or higher, so level 1 tests
        // plain ownership.
        return dicPets.ContainsKey(iPetIndex)
            && dicPets[iPetIndex] >= iPetLevel;
    }

    public void AddPet(int iPetIndex)
    {
        // Ignores the pet that is already current and any index with no level-1 config entry.
        if (iPetIndex == _curPetIndex || configPet.GetPetInfo(iPetIndex, 1) == null)
        {
            return;
        }

        // A pet that is already owned keeps its level; only a new one starts at 1.
        if (!dicPets.ContainsKey(iPetIndex))
        {
            dicPets.Add(iPetIndex, 1);
        }

        _curPetIndex = iPetIndex;
        SavePetStatus();
        eventDict.Execute(EventCode.ShowPetOnStage);
    }

    public void SwitchPet(int iPetIndex)
    {
        // Changes only the displayed pet, not the owned or current one, and saves nothing.
        if (configPet.GetPetInfo(iPetIndex, 1) == null)
        {
            return;
        }

        _showPetIndex = iPetIndex;        
        eventDict.Execute(EventCode.ShowPetOnStage);        
    }

    public void HideCurPet()
    {
        eventDict.Execute(EventCode.HidePetOnStage);
    }

    public void BuyPet(int iPetIndex)
    {
        // Takes the same steps as AddPet.
        if (iPetIndex == _curPetIndex || configPet.GetPetInfo(iPetIndex, 1) == null)
        {
            return;
        }
        
        if(!dicPets.ContainsKey(iPetIndex))
        {
            dicPets.Add(iPetIndex, 1);
        }
                
        _curPetIndex = iPetIndex;
        SavePetStatus();
        eventDict.Execute(EventCode.ShowPetOnStage);
    }

    public void PetLevUp(int iPetIndex)
    {
        // Indexes dicPets directly, so the pet must already be owned. Its level rises by one until
        // the config reports the maximum.
        if(!configPet.IsPetAtMaxLevel(iPetIndex, dicPets[iPetIndex]))
        {
            dicPets[iPetIndex] += 1;
            SavePetStatus();
        }
    }

    public int getOwnPetLev(int iPetIndex)
    {
        if(dicPets.ContainsKey(iPetIndex))
        {
            return dicPets[iPetIndex];
        }
        // Zero means the pet is not owned.
        return 0;
    }

    public PetInfo getPetInfo(int iPetIndex, int level)
    {
        if (isOwnPet(iPetIndex, level))
        {
            return configPet.GetPetInfo(iPetIndex, level);
        }

        return null;
    }

    public PetInfo GetPetInfoIgnoreOwn(int iPetIndex, int level)
    {
        return configPet.GetPetInfo(iPetIndex, level);
    }

    public void ShowOwnPet()
    {
        eventDict.Execute(EventCode.ChangePet);
    }

    public PetInfo getPetInfo()
    {
        // Uses the current pet's saved level, so the info reflects its upgrades.
        if (isOwnPet(CurPetIndex, 1))
        {
            return configPet.GetPetInfo(CurPetIndex, dicPets[CurPetIndex]);
        }

        return null;
    }

    public int CurPetIndex
    {
        get 
        {
            // With no current pet but some owned, the getter adopts the first dictionary key as
            // current, so reading it can change state.
            if (_curPetIndex == 0 && dicPets.Count > 0)
            {
                Debug.LogError("1111111111111111111");
                _curPetIndex = dicPets.Keys.First();
            }
            return _curPetIndex; 
        }
        set 
        {
            _curPetIndex = value;
            // Only an owned pet is also written to the separate current-pet key.
            if (isOwnPet(_curPetIndex, 1))
            {
                PlayerData.SetInt(Key_PetBeforeIndex, _curPetIndex);
            }
        }
    }

    public int ShowPetIndex
    {
        get
        {
            if (_showPetIndex == -1)
            {
                // Once resolved, the value stays pinned until it is set again.
                _showPetIndex = CurPetIndex;
            }

            return _showPetIndex; 
        }
        set { _showPetIndex = value; }
    }

    /// <summary>
    /// Expects the SavePetStatus format. With a colon, the part after it holds the pairs and the
    /// current index comes from its own key; without one, the whole string is read as pairs.
    /// </summary>
    private void ParsePetByString(string data, ref Dictionary<int, int> dic, bool checkExist)
    {
        if (data == null || data.Length == 0)
            return;

        // For example, "2:2, 3;5, 1;" splits into "2" and "2, 3;5, 1;". That gives pet 2 at level
        // 3 and pet 5 at level 1, and int.Parse accepts the space before each level.
        string[] arry = data.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
        string dataTemp = string.Empty;
        if (arry.Length >= 2)            
        {
            _curPetIndex = PlayerData.GetInt(Key_PetBeforeIndex, 0);
            dataTemp = arry[1];
        }
        else
            dataTemp = arry[0];

        if (dataTemp == null)
            return;

        string[] pair_arry = dataTemp.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        foreach (var pair in pair_arry)
        {
            string[] item_arry = pair.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            // Pieces with fewer than two parts are skipped, and a non-numeric part makes int.Parse
            // throw.
            if (item_arry.Length >= 2)
            {
                int key = int.Parse(item_arry[0]);
                int value = int.Parse(item_arry[1]);

                // With checkExist set, a duplicate key keeps its first level instead of throwing.
                if (!checkExist || !dic.ContainsKey(key))
                {
                    dic.Add(key, value);
                }
            }
        }
    }

     #region 事件系统
    EventDictionary<EventCode> mEventDict;
    /// <summary>
    /// Created on first access. The private helpers below do nothing until this has run.
    /// </summary>
    public EventDictionary<EventCode> eventDict
    {
        get
        {
            if (mEventDict == null)
            {
                mEventDict = EventDictionary<EventCode>.Create();
            }
            return mEventDict;
        }
    }

    void ExecuteEvent(EventCode code)
    {
        if (mEventDict == null) return;
        mEventDict.Execute(code);
    }

    void RegistEvent(EventCode code, Action act)
    {
        if (mEventDict == null) return;
        mEventDict.RegistEvent(code, act);
    }

    void RemoveEvent(EventCode code, Action act)
    {
        if (mEventDict == null) return;
        mEventDict.RemoveEvent(code, act);
    }

    #endregion
}
