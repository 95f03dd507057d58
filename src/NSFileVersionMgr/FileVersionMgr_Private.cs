/*
 * Decides, per key, whether a server, local or built-in bundle version is newest, and tells each
 * IVersionStrategy through one callback. Init starts downloading the server file and loads the
 * local file from persistent storage. CheckVersion calls made before the download callback are
 * queued and flushed when it fires, whatever the result. error starts true and clears only when
 * the server file parses, so until then only local and bundle versions are compared. Versions are
 * compared as strings with CompareTo, not numerically. WriteLocalVersion copies a key's server
 * version into the local store and rewrites the local file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Util = CommonFunctions;

namespace NSFileVersionMgr
{
    internal class FileVersionMgr_Private
    {
        /// <summary>
        /// Passed to FileDownloadMgr.Download as its timeout argument.
        /// </summary>
        const float outTime = 5;

        /// <summary>
        /// Strategies waiting for the download callback; emptied by handleOnWWWFinish.
        /// </summary>
        List<IVersionStrategy> versionCheckList = new List<IVersionStrategy>();

        VersionData local = null;
        VersionData server = null;

        string mLocalPath;

        string mServerPath;

        public FileVersionMgr_Private(string localPath, string serverPath)
        {
            this.mLocalPath = localPath;
            this.mServerPath = serverPath;
        }

        public bool error { get; protected set; }

        public bool downloadFinish { get; protected set; }

        string defaultVersion { get { return CompileConfig.Instance.bundleVersion; } }

        public void Init()
        {
            downloadFinish = false;
            // Starts true so that any check before a successful parse takes the local-only path.
            error = true;
            var sfp = FileDownloadMgr.DefaultPath + mServerPath;
            FileDownloadMgr.Download(sfp, cb_DownFinish, outTime);
            LoadVersionFromLocal();
        }

        void cb_DownFinish(DownloadResult ret, WWW www)
        {
            // Set for every result, so a failed download still releases the queued checks.
            downloadFinish = true;
            if (ret == DownloadResult.Success)
            {
                byte[] bytes = www.bytes;
                this.server = ParseVersionFile(bytes);
                // An empty file makes ParseVersionFile return null, which keeps error true.
                error = this.server == null;
            }
            handleOnWWWFinish();
        }

        /// <summary>
        /// A key missing on the server gives ServerNone, and a local or server version equal to the
        /// bundle version gives DefaultVersion with an error log. Otherwise the result starts at
        /// local, is replaced by the bundle version if that sorts higher, then by the server
        /// version if that sorts higher still. Example: local "1.2", bundle "1.3", server "1.4"
        /// gives Server, while local "1.5" with the same others gives Local.
        /// </summary>
        VersionState GetNewestVersion(string key)
        {
            if (this.error)
            {
                return this.GetNewestVersionFromLocal(key);
            }
            string sVersion = server.GetVersion(key);
            if (string.IsNullOrEmpty(sVersion))
            {
                return VersionState.ServerNone;
            }
            string lVersion = local.GetVersion(key);
            if (defaultVersion.CompareTo(lVersion) == 0 || defaultVersion.CompareTo(sVersion) == 0)
            {
                Debugger.LogError(string.Format("error config for key : {0} in file {1}", key, mServerPath));
                return VersionState.DefaultVersion;
            }

            string rVersion = lVersion;
            VersionState rVS = VersionState.Local;
            if (defaultVersion.CompareTo(rVersion) == 1)
            {
                rVersion = defaultVersion;
                rVS = VersionState.DefaultVersion;
            }

            if (sVersion.CompareTo(rVersion) == 1)
            {
                rVersion = sVersion;
                rVS = VersionState.Server;
            }
            Debug.Log(key + "\nsVersion:" + sVersion + "defaultVersion:" + defaultVersion + "lVersion:" + lVersion);
            Debug.Log(key + "\nresult:" + rVS);
            return rVS;
        }

        /// <summary>
        /// Local wins only when the bundle version sorts before it. A tie or a missing key (the ""
        /// fallback) gives DefaultVersion.
        /// </summary>
        public VersionState GetNewestVersionFromLocal(string key)
        {
            string lVersion = local.GetVersion(key);

            return (defaultVersion.CompareTo(lVersion) == -1) ? VersionState.Local : VersionState.DefaultVersion;
        }

        public void WriteLocalVersion(IVersionStrategy v)
        {
            string newVersion = server.GetVersion(v.key);
            string lVersion = local.GetVersion(v.key);
            // Equal versions need no write. An empty server value removes the key instead of
            // storing an empty string.
            if (newVersion == lVersion) { return; }
            if (string.IsNullOrEmpty(newVersion))
            {
                local.DeleteVersion(v.key);
            }
            else
            {
                local.SetVersion(v.key, newVersion);
            }

            string nv = local.Serialize();
            // An emptied store is written as null rather than as bytes.
            if (string.IsNullOrEmpty(nv))
            {
                TextReadAndWrite.WriteToPersistentPath(mLocalPath, null);
                return;
            }

            byte[] changedData = System.Text.Encoding.UTF8.GetBytes(nv);
            TextReadAndWrite.WriteToPersistentPath(mLocalPath, changedData);
        }

        static string Max(string left, string right)
        {
            // An empty side counts as absent, so Max("", "1.0") gives "1.0"; otherwise the larger
            // by CompareTo is returned.
            if (string.IsNullOrEmpty(left)) { return right; }

            if (string.IsNullOrEmpty(right)) { return left; }

            if (left.CompareTo(right) == 1)
            {
                return left;
            }

            return right;
        }

        public void CheckVersion(IVersionStrategy v)
        {
            // Before the download finishes, results cannot be decided, so the strategy waits in
            // versionCheckList.
            if (downloadFinish)
            {
                _CheckVersionImmed(v);
            }
            else
            {
                versionCheckList.Add(v);
            }
        }

        void _CheckVersionImmed(IVersionStrategy v)
        {
            VersionState vs = GetNewestVersion(v.key);
            switch (vs)
            {
                case VersionState.Server:
                    v.ServerValid();
                    break;
                case VersionState.Local:
                    v.LocalValid();
                    break;
                case VersionState.DefaultVersion:
                    v.DefaultValid();
                    break;
                case VersionState.ServerNone:
                    v.ServerNull();
                    break;
                default:
                    Debugger.LogError(string.Format("error return {0} for key : {1}", vs, v.key));
                    break;
            }
        }

        void handleOnWWWFinish()
        {
            // Runs queued checks in the order they were added, then clears the list so none runs
            // twice.
            for (int i = 0; i < versionCheckList.Count; i++)
            {
                _CheckVersionImmed(versionCheckList[i]);
            }
            versionCheckList.Clear();
        }

        void LoadVersionFromLocal()
        {
            Debug.Log("mLocalPath:" + mLocalPath);
            byte[] fileContext = TextReadAndWrite.LoadFromPersistenPath(mLocalPath);
            ByteReader reader = new ByteReader(fileContext);
            // Reads the local file without the Util.FilterCommend step that the server file gets.
            Dictionary<string, string> dict = reader.ReadDictionary();
            local = VersionData.Create(dict);
        }

        static VersionData ParseVersionFile(byte[] fileContext, string defVersion = "")
        {
            // Null or zero-length data yields null, which cb_DownFinish treats as an error.
            bool fileEmpty = fileContext != null && fileContext.Length != 0;
            if (!fileEmpty) { return null; }

            ByteReader reader = new ByteReader(fileContext);
            Dictionary<string, string> versionDict = reader.ReadDictionary();
            Util.FilterCommend(versionDict);

            return VersionData.Create(versionDict, defVersion);
        }
    }

    /// <summary>
    /// Wraps a key-to-version dictionary. Lookups fall back to defaultVersion when the key or the
    /// whole dictionary is missing, and every instance here is built with "" as that fallback.
    /// </summary>
    internal class VersionData
    {
        string defaultVersion;

        Dictionary<string, string> versionDict;

        protected VersionData(Dictionary<string, string> dict, string defVersion = "")
        {
            this.defaultVersion = defVersion;
            this.versionDict = dict;
        }

        public static VersionData Create(Dictionary<string, string> dict, string defVersion = "")
        {
            return new VersionData(dict, defVersion);
        }

        public void SetDefVersion(string version)
        {
            this.defaultVersion = version;
        }

        public string GetVersion(string key)
        {
            if (null == versionDict)
            {
                return defaultVersion;
            }

            string result;
            if (versionDict.TryGetValue(key, out result))
            {
                return result;
            }

            return defaultVersion;
        }

        public void SetVersion(string key, string version)
        {
            if (versionDict == null)
            {
                // Creates the dictionary lazily so a store built from a null dictionary can still
                // take writes.
                versionDict = new Dictionary<string, string>();
            }

            versionDict[key] = version;
        }

        public string Serialize()
        {
            if (null == versionDict || versionDict.Count == 0)
            {
                return null;
            }
            // Writes one key=value pair per line.
            return SerializeTool.DictToString(versionDict, "=", "\n");
        }

        public void DeleteVersion(string key)
        {
            this.versionDict.Remove(key);
        }
    }
}
