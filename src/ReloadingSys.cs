/*
 * Tracks outfits per role: which ones each role owns, which one it wears, and a fixed default
 * outfit per role. LoadReStatus must run first, since it creates the owned and worn maps from the
 * saved string. Buying adds ownership, switches the worn outfit and saves. Changes reach the scene
 * through a ChangeReloading event that carries the outfit index. Only roles 1 to 7 have defaults,
 * so other roles throw wherever a default is read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ReloadingSys
{
    private const string Key_ReloadingStatus = "ReloadingStatus";

    private static ReloadingSys s_instance;

    public Dictionary<int, List<int>> dicReloading;
    public ReloadingConfig configRe;

    //当前角色对应的换装，角色：换装
    private Dictionary<int, int> roleCursReloading;    
    private Dictionary<int, int> roleDefaultReload;    // 记录没购买过时，穿的衣服（默认衣服）

    #region 事件系统
    public enum EventCode
    {
        ChangeReloading = 0,
    };

    EventDictionary<EventCode, Params.Param> mEventDict;
    /// <summary>
    /// Created on first access. The private helpers below do nothing until this has run.
    /// </summary>
    public EventDictionary<EventCode, Params.Param> eventDict
    {
        get
        {
            if (mEventDict == null)
            {
                mEventDict = EventDictionary<EventCode, Params.Param>.Create();
            }
            return mEventDict;
        }
    }

    void ExecuteEvent(EventCode code, Params.Param param)
    {
        if (mEventDict == null) return;
        mEventDict.Execute(code, param);
    }

    void RegistEvent(EventCode code, Action<Params.Param> act)
    {
        if (mEventDict == null) return;
        mEventDict.RegistEvent(code, act);
    }

    void RemoveEvent(EventCode code, Action<Params.Param> act)
    {
        if (mEventDict == null) return;
        mEventDict.RemoveEvent(code, act);
    }

    #endregion

    /// <summary>
    /// Reads the outfit config once from the global setup, so Global must be ready on the first
    /// Instance access.
    /// </summary>
    private ReloadingSys()
    {
        roleDefaultReload = new Dictionary<int, int>();
        roleDefaultReload.Add(1, 1001);
        roleDefaultReload.Add(2, 2001);
        roleDefaultReload.Add(3, 3001);
        roleDefaultReload.Add(4, 4001);
        roleDefaultReload.Add(5, 5001);
        roleDefaultReload.Add(6, 6001);
        roleDefaultReload.Add(7, 7001);
        configRe = Global.Instance.setupMgr.configList.configReloading;
    }

    public static ReloadingSys Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new ReloadingSys();
            }
            return s_instance;
        }
    }

    public void switchReloading(int iRoleIndex, int iReloadingIndex)
    {
        // Raises the event before recording the change, so handlers that call getCurReload still
        // see the old outfit. This method neither checks ownership nor saves.
        eventDict.Execute(EventCode.ChangeReloading, Params.Factory.Create(iReloadingIndex));
        roleCursReloading[iRoleIndex] = iReloadingIndex;
    }

    public void buyReloading(int iRoleIndex, int iReloadingIndex)
    {
        // Outfits with no config row for that role are ignored.
        if (configRe.GetReInfo(iRoleIndex, iReloadingIndex) == null)
        {
            return;
        }

        // Adds an outfit only once per role, creating the role's list on its first purchase.
        if ((!dicReloading.ContainsKey(iRoleIndex))
            || !dicReloading[iRoleIndex].Contains(iReloadingIndex))
        {
            if (!dicReloading.ContainsKey(iRoleIndex))
            {
                dicReloading[iRoleIndex] = new List<int>();
            }
            dicReloading[iRoleIndex].Add(iReloadingIndex);
        }

        // 购买后立刻换上衣服
        if (CurPlayerData.Instance.avatarData.roleIndex == iRoleIndex )
        {
            // Only the role currently played gets the event; other roles just record their new
            // worn outfit.
            eventDict.Execute(EventCode.ChangeReloading, Params.Factory.Create(iReloadingIndex));
        }

        Debug.Log("------buyReloading-------");
        roleCursReloading[iRoleIndex] = iReloadingIndex;
        SaveReStatus();
    }
        
    /// <summary>
    /// 玩家登陆后调用，展示自己的换装
    /// </summary>
    public void showAvatar()
    {
        // 获取玩家的角色
        int iRoleIndex = CurPlayerData.Instance.avatarData.roleIndex;

        // 登陆后，换上上次穿的换装
        int reIndex = roleDefaultReload[iRoleIndex]; // 没有购买过的话，换上默认的
        // The saved worn outfit is used only if the role owns it. For example, role 2 wearing 2003
        // shows 2003 when it owns 2003, and shows 2001 when it owns nothing.
        if (dicReloading.ContainsKey(iRoleIndex) && dicReloading[iRoleIndex].Contains(roleCursReloading[iRoleIndex]))
        {
            reIndex = roleCursReloading[iRoleIndex];
        }
        switchReloading(iRoleIndex, reIndex);                
    }
    
    public int getCurReload(int iRoleIndex)
    {
        // Falls back to the fixed default when the role has no worn entry.
        if (roleCursReloading.ContainsKey(iRoleIndex))
        {
            return roleCursReloading[iRoleIndex];
        }

        return roleDefaultReload[iRoleIndex];
    }

    public ReloadingInfo getReInfo(int iRoleIndex, int iReloadingIndex)
    {
        // An unknown outfit falls back to the role's default row; null comes back only if that row
        // is missing too.
        ReloadingInfo info = configRe.GetReInfo(iRoleIndex, iReloadingIndex);
        if(info == null)
        {
            info = configRe.GetReInfo(iRoleIndex, roleDefaultReload[iRoleIndex]);
        }
        if(info == null)
        {
            Debugger.Log("getReInfo return null");
        }
        return info;
    }

    // 是否拥有某个换装
    public bool isOwnReloading(int iRoleIndex, int iReloadingIndex)
    {
        bool bRet = false;
        if (dicReloading.ContainsKey(iRoleIndex)
            && dicReloading[iRoleIndex].Contains(iReloadingIndex))
        {
            bRet = true;
        }

        // Each role's default outfit counts as owned without being stored.
        if (roleDefaultReload.ContainsKey(iRoleIndex) && roleDefaultReload[iRoleIndex] == iReloadingIndex)
        {
            bRet = true;
        }

        return bRet;
    }

    // 换装 {角色}:{当前换装}_{换装},{换装};{角色}:{当前换装}_{换装}.....
    public void SaveReStatus()
    {
        string reStatus = string.Empty;
        // For example, role 1 wearing 1002 and owning 1002 and 1003 saves "1:1002_1002,1003,;".
        foreach (int key in dicReloading.Keys)
        {
            string data = string.Empty;
            foreach (int reIndex in dicReloading[key])
            {
                data += reIndex + ",";
            }
            // Every role with owned outfits needs a worn entry, or this lookup throws.
            reStatus += string.Format("{0}:{1}_{2};", key , roleCursReloading[key], data);
        }

        PlayerData.SetString(Key_ReloadingStatus, reStatus);
        PlayerData.CheckSave();
    }

    public void LoadReStatus()
    {
        dicReloading = new Dictionary<int, List<int>>();
        // Starts roles 1 to 7 on their default outfits, which saved entries then overwrite.
        roleCursReloading = new Dictionary<int, int>() { {1, 1001}, {2, 2001}, {3, 3001}, {4, 4001}, {5, 5001}, {6, 6001}, {7, 7001}};
        
        string reStatus = PlayerData.GetString(Key_ReloadingStatus, string.Empty);
        ParseReByString(reStatus, ref dicReloading, ref roleCursReloading);
    }

    /// <summary>
    /// Splits roles on ';', the role from its entry on ':', the worn outfit from the owned list on
    /// '_', and owned outfits on ','. For example, "1:1002_1002,1003,;" gives role 1 wearing 1002
    /// and owning 1002 and 1003.
    /// </summary>
    private void ParseReByString(string data, ref Dictionary<int, List<int>> dic, ref Dictionary<int, int> curReDic)
    {
        if (data == null || data.Length == 0)
            return;

        string[] arry = data.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        foreach (var pair in arry)
        {
            string[] item_arry = pair.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
            if (item_arry.Length == 2)
            {
                int roleIndex = int.Parse(item_arry[0]);
                string[] curArry = item_arry[1].Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries);
                // An entry with no owned list, such as "1:1001_", leaves one piece after the split
                // and is skipped entirely.
                if (curArry.Length != 2)
                {
                    continue;
                }

                int curReIndex = int.Parse(curArry[0]);
                curReDic[roleIndex] = curReIndex;
                string[] reArry = curArry[1].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                // A non-numeric piece makes int.Parse throw, which ends the load with the maps
                // only partly filled.
                List<int> list = new List<int>(Array.ConvertAll<string, int>(reArry, s => int.Parse(s)));
                dic[roleIndex] = list;
            }
        }
    }
}
