using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Fetches files with WWW on a hidden object that survives level loads, and reports each one as
/// Success, Error (www.error says why) or TimeOut. The download server's root is DefaultPath.
/// </summary>
public class FileDownloadMgr : MonoBehaviour
{
    static FileDownloadMgr s_instance;

    /// <summary>
    /// The root of the download server for this game, ending with "/".
    /// </summary>
    public static string DefaultPath
    {
        get { return Const.DownloadUrlRoot_Common; }
    }

    /// <summary>
    /// Makes the object that runs the downloads; Download calls it when needed.
    /// </summary>
    public static void SetUp()
    {
        if (s_instance != null)
        {
            return;
        }
        GameObject go = new GameObject("FileDownloadMgr");
        DontDestroyOnLoad(go);
        s_instance = go.AddComponent<FileDownloadMgr>();
    }

    /// <summary>
    /// cb runs once, after the file arrived, failed, or took longer than timeOut seconds.
    /// </summary>
    public static void Download(string url, Action<DownloadResult, WWW> cb, float timeOut)
    {
        SetUp();
        s_instance.StartCoroutine(_Download(url, cb, timeOut));
    }

    static IEnumerator _Download(string url, Action<DownloadResult, WWW> cb, float timeOut)
    {
        WWW www = new WWW(url);
        float end = Time.realtimeSinceStartup + timeOut;
        while (!www.isDone && Time.realtimeSinceStartup < end)
        {
            yield return null;
        }

        DownloadResult result;
        if (!www.isDone)
        {
            result = DownloadResult.TimeOut;
        }
        else if (!string.IsNullOrEmpty(www.error))
        {
            result = DownloadResult.Error;
        }
        else
        {
            result = DownloadResult.Success;
        }
        Debugger.Log(string.Format("download {0} : {1}", url, result));
        if (cb != null)
        {
            cb(result, www);
        }
    }
}
