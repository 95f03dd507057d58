/*
 * Loads an activity notice picture from the "notify_act" asset bundle and exposes whether it can
 * be shown. When a download starts and its list does not include "notify_act.unity3d", the bundle
 * is loaded at once; otherwise loading waits for the download-finished event. LoadConfig starts at
 * most one asynchronous load per instance, on a scene coroutine. The callback sets texture and
 * enable only when the loaded object carries a VersionActivity marked valid. Start subscribes to
 * the two download events and registers the UI handler, PrePurge undoes both, and Purge drops the
 * singleton.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NotifyActSystem : ISubModule, IPurge, IUpdate
{
    static readonly string assetName = "notify_act";
    static readonly string assetNameWithExten = "notify_act.unity3d";
    static NotifyActSystem s_instance;
    public static NotifyActSystem Instance
    {
        get
        {
            if (null == s_instance)
            {
                s_instance = new NotifyActSystem();
            }
            return s_instance;
        }
    }
    public bool enable { get; protected set; }
    public UnityEngine.Texture2D texture { get; protected set; }
    /// <summary>
    /// Stops the start and finish events from each starting a load, since either can reach
    /// LoadConfig.
    /// </summary>
    private bool hasLoadconfig = false;

    private ISubUIRegist ui = new NotifyActUIRegister();
    public void Init()
    {
        // enable stays false until a valid bundle has been loaded.
        enable = false;
    }
    public void Start()
    {
        AssetBundleManager.Instance.OnStartDownload += handleOnStartDownload;
        AssetBundleManager.Instance.OnDownloadFinish += handleOnDownFinis;

        ui.Regist();
    }
    public void Update()
    {
        ;
    }

    public void PrePurge()
    {
        AssetBundleManager.Instance.OnStartDownload -= handleOnStartDownload;
        AssetBundleManager.Instance.OnDownloadFinish -= handleOnDownFinis;
        ui.Remove();
    }
    public void Purge()
    {
        s_instance = null;
    }

    private void handleOnDownFinis(List<VersionInfo> list)
    {
        LoadConfig();
    }

    private void handleOnStartDownload(List<VersionInfo> list)
    {
        try
        {
            // Example: a list containing "notify_act.unity3d" returns here and loading waits for
            // the finish event; a null or empty list loads now.
            if (list != null && list.Count > 0 && list.Exists(ContainVersion))
            {
                return;
            }
            LoadConfig();
        }
        catch (Exception e)
        {
            Debugger.LogError(e.Message);
        }
    }

    private bool ContainVersion(VersionInfo info)
    {
        return assetNameWithExten == info.Name;
    }

    private void LoadConfig()
    {
        if (hasLoadconfig)
        {
            return;
        }
        // Set before the coroutine starts, so a load that finds nothing is not repeated by this
        // instance.
        hasLoadconfig = true;
        SceneControl.Instance.StartCoroutine(AssetBundleManager.Instance.LoadABAsync(assetName, handleOnLoadFinish));
    }

    private void handleOnLoadFinish(GameObject go)
    {
        try
        {
            // A null object means no local bundle; enable stays false.
            if (go == null)
            {
                Debugger.Log("本地没有活动公告");
                return;
            }
            var version = go.GetComponent<VersionActivity>();
            if (version == null)
            {
                // Thrown so the catch logs it; finally still destroys the loaded object.
                throw new Exception("活动公告动态更新包格式错误");
            }
            if (!version.valid)
            {
                Debugger.Log("关闭活动公告");
                return;
            }

            texture = version.tex;
            enable = true;
        }
        catch (Exception e)
        {
            Debugger.LogError(e.Message);
        }
        finally
        {
            // Runs on every path, after the texture reference has been copied.
            UnityEngine.Object.Destroy(go);
        }
    }

    /// <summary>
    /// Returns true only when every name in iconNames matches the name of some icon. An empty or
    /// null icons array, a missing name, or a null iconNames array, which throws in the loop, is
    /// logged and gives false.
    /// </summary>
    private bool CheckIconValid(Texture2D[] icons, string[] iconNames)
    {
        try
        {
            if (icons == null || icons.Length == 0)
                throw new ArgumentNullException("活动公告动态包，缺少奖励图标");
            for (int i = 0; i < iconNames.Length; ++i)
            {
                bool haveThis = false;
                var nameToCheck = iconNames[i];
                for (int j = 0; j < icons.Length; ++j)
                {
                    if (icons[j].name == nameToCheck)
                    {
                        haveThis = true;
                        break;
                    }
                }
                if (haveThis == false)
                {
                    throw new ArgumentNullException("活动公告动态包，缺少奖励图标");
                }
            }
            return true;
        }
        catch (Exception e)
        {
            Debugger.LogError(e.Message);
            return false;
        }
    }
}
