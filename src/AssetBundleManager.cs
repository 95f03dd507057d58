using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// Keeps the downloadable files (asset bundles, config bundles) up to date. The versions built into
/// the game come from a VersionFile; files fetched later are kept, with their versions, in the
/// AssetBundles folder under the persistent data path. CheckServerUpdate compares both with the
/// download server's version list ("name=version" lines) and fetches what is newer. A server that
/// does not answer is logged and the game goes on with what it has.
/// </summary>
public class AssetBundleManager
{
    const string BuiltInVersionFile = "VersionFile";
    const string BundleFolder = "AssetBundles";
    const string VersionListName = "version.txt";
    const string BundleExtension = ".unity3d";
    const float TimeOut = 10f;

    static AssetBundleManager s_instance;
    public static AssetBundleManager Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new AssetBundleManager();
            }
            return s_instance;
        }
    }

    Dictionary<string, int> builtIn = new Dictionary<string, int>();
    Dictionary<string, int> downloaded = new Dictionary<string, int>();

    /// <summary>
    /// True once a server check has ended, whether or not anything was fetched.
    /// </summary>
    public bool hasDone { get; protected set; }

    /// <summary>
    /// Called with the files about to be fetched (empty when nothing is newer or the server is away).
    /// </summary>
    public event Action<List<VersionInfo>> OnStartDownload;

    /// <summary>
    /// Called with the files that were fetched and stored.
    /// </summary>
    public event Action<List<VersionInfo>> OnDownloadFinish;

    static string BundleDir
    {
        get { return Path.Combine(Application.persistentDataPath, BundleFolder); }
    }

    /// <summary>
    /// Reads the built-in versions (from Resources when no file is given) and the record of the
    /// files downloaded before.
    /// </summary>
    public void LoadLocalVersionInfo(VersionFile file)
    {
        if (file == null)
        {
            file = Resources.Load<VersionFile>(BuiltInVersionFile);
        }
        builtIn.Clear();
        if (file != null && file.versionList != null)
        {
            foreach (VersionInfo info in file.versionList)
            {
                if (info != null && !string.IsNullOrEmpty(info.Name))
                {
                    builtIn[info.Name] = info.Version;
                }
            }
        }

        downloaded.Clear();
        string path = Path.Combine(BundleDir, VersionListName);
        if (File.Exists(path))
        {
            foreach (VersionInfo info in ParseVersionList(File.ReadAllBytes(path)))
            {
                downloaded[info.Name] = info.Version;
            }
        }
    }

    /// <summary>
    /// The newest version on this machine, 0 when the file is unknown.
    /// </summary>
    public int GetLocalVersion(string name)
    {
        int b, d;
        builtIn.TryGetValue(name, out b);
        downloaded.TryGetValue(name, out d);
        return Math.Max(b, d);
    }

    public IEnumerator CheckServerUpdate()
    {
        hasDone = false;
        List<VersionInfo> updates = new List<VersionInfo>();
        string root = ServerRoot();
        if (root != null)
        {
            WWW www = new WWW(root + VersionListName);
            yield return Wait(www);
            if (Succeeded(www))
            {
                foreach (VersionInfo info in ParseVersionList(www.bytes))
                {
                    if (info.Version > GetLocalVersion(info.Name))
                    {
                        updates.Add(info);
                    }
                }
            }
            else
            {
                Debugger.Log("no asset update from " + root + " : " + ErrorOf(www));
            }
        }

        Notify(OnStartDownload, updates);

        List<VersionInfo> done = new List<VersionInfo>();
        for (int i = 0; i < updates.Count; i++)
        {
            VersionInfo info = updates[i];
            WWW www = new WWW(root + info.Name);
            yield return Wait(www);
            if (Succeeded(www) && Store(info, www.bytes))
            {
                done.Add(info);
            }
            else
            {
                Debugger.Log("download failed: " + info.Name + " : " + ErrorOf(www));
            }
        }

        hasDone = true;
        Notify(OnDownloadFinish, done);
    }

    /// <summary>
    /// Loads the main object of a downloaded bundle (name with or without ".unity3d") and hands an
    /// instance of it to cb, which owns it; null when no bundle is stored or it cannot be read.
    /// </summary>
    public IEnumerator LoadABAsync(string assetName, Action<GameObject> cb)
    {
        yield return null;
        GameObject go = null;
        try
        {
            string path = Path.Combine(BundleDir, Path.GetFileName(assetName + BundleExtension));
            if (!File.Exists(path))
            {
                path = Path.Combine(BundleDir, Path.GetFileName(assetName));
            }
            if (File.Exists(path))
            {
                AssetBundle bundle = AssetBundle.CreateFromMemoryImmediate(File.ReadAllBytes(path));
                if (bundle != null)
                {
                    GameObject main = bundle.mainAsset as GameObject;
                    if (main != null)
                    {
                        go = UnityEngine.Object.Instantiate(main) as GameObject;
                    }
                    bundle.Unload(false);
                }
            }
        }
        catch (Exception e)
        {
            Debugger.LogError("bundle " + assetName + " unreadable: " + e.Message);
        }
        if (cb != null)
        {
            cb(go);
        }
    }

    static string ServerRoot()
    {
        try
        {
            return Const.DownloadUrlRoot_Common + BundleFolder + "/";
        }
        catch (Exception e)
        {
            Debugger.LogError("no download address: " + e.Message);
            return null;
        }
    }

    static IEnumerator Wait(WWW www)
    {
        float end = Time.realtimeSinceStartup + TimeOut;
        while (!www.isDone && Time.realtimeSinceStartup < end)
        {
            yield return null;
        }
    }

    static bool Succeeded(WWW www)
    {
        return www.isDone && string.IsNullOrEmpty(www.error) && www.bytes != null && www.bytes.Length > 0;
    }

    static string ErrorOf(WWW www)
    {
        return www.isDone ? www.error : "timed out";
    }

    bool Store(VersionInfo info, byte[] bytes)
    {
        try
        {
            Directory.CreateDirectory(BundleDir);
            File.WriteAllBytes(Path.Combine(BundleDir, Path.GetFileName(info.Name)), bytes);
            downloaded[info.Name] = info.Version;
            StringBuilder sb = new StringBuilder();
            foreach (var kv in downloaded)
            {
                sb.Append(kv.Key).Append('=').Append(kv.Value).Append('\n');
            }
            File.WriteAllText(Path.Combine(BundleDir, VersionListName), sb.ToString());
            return true;
        }
        catch (Exception e)
        {
            Debugger.LogError("cannot store " + info.Name + ": " + e.Message);
            return false;
        }
    }

    static List<VersionInfo> ParseVersionList(byte[] bytes)
    {
        List<VersionInfo> list = new List<VersionInfo>();
        if (bytes == null || bytes.Length == 0)
        {
            return list;
        }
        Dictionary<string, string> dict = new ByteReader(bytes).ReadDictionary();
        if (dict == null)
        {
            return list;
        }
        foreach (var kv in dict)
        {
            int version;
            string name = kv.Key.Trim();
            if (name.Length > 0 && !name.StartsWith("//") && int.TryParse(kv.Value.Trim(), out version))
            {
                list.Add(new VersionInfo(name, version));
            }
        }
        return list;
    }

    static void Notify(Action<List<VersionInfo>> handler, List<VersionInfo> list)
    {
        if (handler == null)
        {
            return;
        }
        // Each listener runs on its own, so one failing does not stop the others or the check.
        foreach (Action<List<VersionInfo>> h in handler.GetInvocationList())
        {
            try
            {
                h(list);
            }
            catch (Exception e)
            {
                Debugger.LogError(e.Message);
            }
        }
    }
}
