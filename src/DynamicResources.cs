using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Data files that may change without a new build (packs.xml ...), under the key "Dynamic" of the
/// version file. The live copy of each file is kept in the persistent folder Dynamic/: taken from
/// Resources/Dynamic when there is none or the built-in data is newest, replaced by the download
/// server's copy (DefaultPath + bundle version + "/Dynamic/") when the server's is newer. Files are
/// kept as they come, without the persistent-file encoding. OnFinish(true) tells that a live copy
/// changed, so the users load it again.
/// </summary>
public static class DynamicResources
{
    const string Folder = "Dynamic";
    const float TimeOut = 5f;

    public static event Action<bool> OnFinish;

    static readonly List<string> sFiles = new List<string>();
    static Strategy sStrategy;
    static FileVersionMgr sCheckedBy;

    /// <summary>
    /// Hands the live copy of the file to cb as a finished WWW (succ false when there is none).
    /// The first call starts the version check.
    /// </summary>
    public static void Load(string fileName, Action<bool, WWW> cb)
    {
        if (!sFiles.Contains(fileName))
        {
            sFiles.Add(fileName);
        }
        if (!File.Exists(LocalPath(fileName)))
        {
            CopyBuiltIn(fileName);
        }
        // Checked once per fetch of the version file (a restart of the game fetches it again).
        if (sStrategy == null || sCheckedBy != FileVersionMgr.Instance)
        {
            sStrategy = new Strategy();
            sCheckedBy = FileVersionMgr.Instance;
            sCheckedBy.CheckVersion_Version(sStrategy);
        }
        FileDownloadMgr.Download(new Uri(LocalPath(fileName)).AbsoluteUri, (res, www) =>
        {
            if (cb != null)
            {
                cb(res == DownloadResult.Success, www);
            }
        }, TimeOut);
    }

    static string LocalPath(string fileName)
    {
        return Path.Combine(Application.persistentDataPath, Folder, fileName);
    }

    /// <summary>
    /// Writes bytes as the live copy; true when they differ from the copy before.
    /// </summary>
    static bool Store(string fileName, byte[] bytes)
    {
        string path = LocalPath(fileName);
        if (File.Exists(path) && ((ReadOnlySpan<byte>)File.ReadAllBytes(path)).SequenceEqual(bytes))
        {
            return false;
        }
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllBytes(path, bytes);
        return true;
    }

    /// <summary>
    /// The built-in copy becomes the live one; a file with no built-in copy is removed.
    /// </summary>
    static bool CopyBuiltIn(string fileName)
    {
        TextAsset ta = Resources.Load<TextAsset>(Folder + "/" + Path.GetFileNameWithoutExtension(fileName));
        if (ta != null)
        {
            return Store(fileName, ta.bytes);
        }
        string path = LocalPath(fileName);
        if (File.Exists(path))
        {
            File.Delete(path);
            return true;
        }
        return false;
    }

    static bool CopyAllBuiltIn()
    {
        bool changed = false;
        foreach (string file in sFiles)
        {
            changed |= CopyBuiltIn(file);
        }
        return changed;
    }

    static void Finish(bool changed)
    {
        if (OnFinish != null)
        {
            OnFinish(changed);
        }
    }

    class Strategy : IVersionStrategy
    {
        public string key { get { return Folder; } }

        /// <summary>
        /// Fetches every file asked for so far; the server's version is recorded only when all
        /// of them arrived.
        /// </summary>
        public void ServerValid()
        {
            List<string> files = new List<string>(sFiles);
            int left = files.Count;
            bool ok = true, changed = false;
            if (left == 0)
            {
                return;
            }
            foreach (string file in files)
            {
                string name = file;
                string url = FileDownloadMgr.DefaultPath + CompileConfig.Instance.bundleVersion + "/" + Folder + "/" + name;
                FileDownloadMgr.Download(url, (res, www) =>
                {
                    if (res == DownloadResult.Success && www.bytes.Length > 0)
                    {
                        changed |= Store(name, www.bytes);
                    }
                    else
                    {
                        ok = false;
                        Debugger.LogError("dynamic file not downloaded : " + url);
                    }
                    if (--left == 0)
                    {
                        if (ok)
                        {
                            FileVersionMgr.Instance.WriteLocalVersion_Version(this);
                        }
                        Finish(changed);
                    }
                }, TimeOut);
            }
        }

        public void LocalValid()
        {
        }

        public void DefaultValid()
        {
            Finish(CopyAllBuiltIn());
        }

        public void ServerNull()
        {
            bool changed = CopyAllBuiltIn();
            FileVersionMgr.Instance.WriteLocalVersion_Version(this);
            Finish(changed);
        }
    }
}
