/*
 * Keeps the gift tool's files under the persistent data folder in step with the download server.
 * CheckAndUpdate fetches the server md5.json, compares it with the local cache, deletes local
 * files the server no longer lists and starts one download per new or changed file. Download
 * callbacks arrive asynchronously, so locks guard the pending and failed lists. The last callback
 * to finish writes the new cache, reports the result through the stored callback and clears the
 * per-run fields.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using System.Collections.Generic;

namespace NSGiftTool
{
    public class ConfigMgr
    {
        static ConfigMgr s_instance;

        /// <summary>
        /// Server listing, mapping relative path to hash, for the current run; null between runs.
        /// </summary>
        Hashtable mServerMD5;                                           //服务器md5
        /// <summary>
        /// Files still awaited in the current run; guarded by downlock.
        /// </summary>
        List<string> mDownloadFiles;
        /// <summary>
        /// Files that failed in the current run; guarded by errlock.
        /// </summary>
        List<string> mErrorFiles;

        Action<bool, string> onFinish;

        string url;//远程
        string md5FullPath;

        static string DirName = "GiftTools";                            //工程存放的目录名字
        static string fileName = "md5.json";

        string localDirect = Path.Combine(Application.persistentDataPath, DirName);        //本地文件存放的目录
        string localMd5;

        object downlock = new object();
        object errlock = new object();

        ConfigMgr()
        {
            // The file server is the download server.
            url = DownloadHost.BaseUrl;
            // The remote listing lives at base URL + "GiftTools/md5.json", and the downloaded
            // files sit under the same remote folder.
            md5FullPath = url + DirName + "/" + fileName;
            localMd5 = Path.Combine(localDirect, "md5.sjon");
            // Creates the local folder up front; this does nothing when it already exists.
            Directory.CreateDirectory(localDirect);
        }

        public static ConfigMgr Instance
        {
            get
            {
                if (s_instance == null)
                    s_instance = new ConfigMgr();
                return s_instance;
            }
        }

        /// <summary>
        /// 更新配置
        /// </summary>
        /// <param name="cb"></param>
        public void CheckAndUpdate(System.Action<bool, string> cb)
        {
            onFinish = cb;
            var load = FileDownLoader.Create(md5FullPath);
            load.DownLoadFile((stream) =>
            {
                StreamReader sr = new StreamReader(stream);
                // A body that is not a JSON object decodes to null and ends the run as a failure.
                mServerMD5 = MiniJSON.jsonDecode(sr.ReadToEnd()) as Hashtable;

                sr.Close();

                if (mServerMD5 == null)
                {
                    onFinish(false, "更新配置文件失败");
                    return;
                }
                Debugger.Log(MiniJSON.jsonEncode(mServerMD5));
                List<string> downloads, deletes;
                CompareMD5(out downloads, out deletes);

                // Deletion happens before any download starts.
                RemoveInvalidConfig(deletes);

                if (downloads == null || downloads.Count == 0)
                {
                    Debug.Log("not need download any file");
                    // With nothing to download, mErrorFiles is still null, so the run reports
                    // success and the server listing becomes the local cache.
                    OnAllDownLoadFinish();
                    return;
                }
                // A separate copy serves as the pending list, because DownLoadFiles iterates
                // downloads while callbacks may already be removing entries from this one.
                mDownloadFiles = new List<string>(downloads);
                // Both lists are created before the first request, so early callbacks find them.
                mErrorFiles = new List<string>();
                DownLoadFiles(downloads);
            }, 5);
        }


        public VersionList GetVersionList()
        {
            // Versions come from the local cache, so only files already synced count.
            return VersionList.Create(LoadLocalMd5());
        }

        void DownLoadFiles(List<string> files)
        {

            foreach (var item in files)
            {
                // Copied so that each callback captures its own file name.
                var file = item;

                var url_source = url + DirName + "/" + file;


                var download = FileDownLoader.Create(url_source);

                download.DownLoadFile((stream) =>
                {
                    Debug.Log("download file success : " + file);
                    var localPath = GetLocalPath(file);
                    // Names that resolve outside the local folder are rejected and counted as
                    // failures.
                    if (localPath == null)
                    {
                        Debug.LogError("download file error : " + file);
                        OnDownLoadError(file);
                        return;
                    }

                    Directory.CreateDirectory(Path.GetDirectoryName(localPath));
                    FileStream sw = File.Create(localPath);
                    sw.Seek(0, SeekOrigin.Begin);

                    int len;
                    bool isNull = true;
                    // Copies in 1 MiB chunks. isNull stays true if the stream yields no bytes,
                    // which also covers the empty stream FileDownLoader hands over on a failed
                    // request.
                    byte[] buf = new byte[1024 * 1024];
                    while ((len = stream.Read(buf, 0, 1024 * 1024)) > 0)
                    {
                        isNull = false;
                        sw.Write(buf, 0, len);
                    }
                    sw.Close();

                    if (isNull)
                    {
                        Debug.LogError("download file error : " + file);
                        OnDownLoadError(file);
                    }
                    else
                    {
                        OnDownLoadFinish(file);
                    }
                }, 5);
            }
        }

        void OnDownLoadError(string file)
        {
            lock (errlock)
            {
                // The error is added before the completion check, so the final report includes it.
                mErrorFiles.Add(file);
            }

            OnDownLoadFinish(file);
        }

        void OnDownLoadFinish(string file)
        {
            // Removal and the zero test happen under one lock, so exactly one callback sees the
            // list empty and finishes the run.
            lock (downlock)
            {
                //根据已经下载的文件进行比对
                mDownloadFiles.Remove(file);
                if (mDownloadFiles.Count == 0)
                {
                    OnAllDownLoadFinish();
                }
            }
        }

        void OnAllDownLoadFinish()
        {
            // The cache is written before onFinish runs, so a caller reading versions inside the
            // callback sees the new state.
            UpdateLocalMD5();
            Debug.Log("<<<<<< download all file Finish <<<<<");

            if (onFinish != null)
            {
                if (mErrorFiles == null || mErrorFiles.Count == 0)
                {
                    onFinish(true, string.Empty);
                }
                else
                {
                    onFinish(false, SerializeTool.ListToString(mErrorFiles));
                }
            }
            // Per-run fields are cleared last; onFinish stays set until the next CheckAndUpdate.
            Clean();
        }

        void Clean()
        {
            mServerMD5 = null;
            mDownloadFiles = null;
            mErrorFiles = null;
        }

        /// <summary>
        /// 更新本地MD5 缓存
        /// </summary>
        void UpdateLocalMD5()
        {
            // The cache becomes the server listing minus the failed files. A failed file thus has
            // no local hash and is downloaded again on the next run.
            var md5 = new Hashtable(mServerMD5);
            if (mErrorFiles != null)
            {
                foreach (var f in mErrorFiles)
                    md5.Remove(f);
            }
            File.WriteAllText(localMd5, MiniJSON.jsonEncode(md5));
        }

        /// <summary>
        /// 移除无效的json
        /// </summary>
        /// <param name="deleteList">要删除的文件列表</param>
        void RemoveInvalidConfig(List<string> deleteList)
        {
            if (deleteList == null || deleteList.Count == 0)
            {
                Debug.Log("not need delete any file");
                return;
            }

            foreach (var item in deleteList)
            {
                var localPath = GetLocalPath(item);
                if (localPath == null)
                    continue;
                Debug.Log("delete file : " + item);
                File.Delete(localPath);
            }
        }

        string GetLocalPath(string file)
        {
            try
            {
                // The root gets exactly one trailing separator, so a sibling folder whose name
                // merely starts with the same text fails the prefix test. '..' segments are
                // resolved before comparing, and exceptions from invalid names give null.
                var root = Path.GetFullPath(localDirect).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                var full = Path.GetFullPath(Path.Combine(localDirect, file));
                return full.StartsWith(root, StringComparison.Ordinal) && full.Length > root.Length ? full : null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// md5包含文件列表对比
        /// </summary>
        /// <param name="downloads"></param>
        /// <param name="deletes"></param>
        void CompareMD5(out List<string> downloads, out List<string> deletes)
        {
            //已经下载的文件集合
            downloads = new List<string>();
            deletes = new List<string>();
            Hashtable localMd5 = LoadLocalMd5() ?? new Hashtable();

            // Example: server {v1/a.json: m1, v1/b.json: m2} and local {v1/a.json: m1, v0/c.json:
            // m3} give downloads [v1/b.json]. Once the matched keys are removed from the local
            // table, they also give deletes [v0/c.json].
            foreach (DictionaryEntry item in mServerMD5)
            {
                if (!item.Value.Equals(localMd5[item.Key]))
                {
                    downloads.Add(item.Key as string);
                }
                //移除本地md5中的匹配成功文件
                localMd5.Remove(item.Key);
            }

            //剩余文件为无效文件
            foreach (DictionaryEntry item in localMd5)
            {
                deletes.Add(item.Key as string);
            }
        }

        Hashtable LoadLocalMd5()
        {
            FileInfo file = new FileInfo(localMd5);
            if (!file.Exists)
            {
                return new Hashtable();
            }
            // Returns null when the file holds anything but a JSON object; CompareMD5 replaces
            // that with an empty table.
            return MiniJSON.jsonDecode(File.ReadAllText(localMd5)) as Hashtable;
        }
    }

    public class VersionList
    {
        public List<string> list;

        VersionList(List<string> list)
        {
            this.list = list;
        }

        public static VersionList Create(Hashtable md5)
        {
            var hash = new HashSet<string>();

            foreach (string item in md5.Keys)
            {
                // The version is the text before the first '/', so every key must contain one or
                // Substring throws. Example: 1.0.2/Dynamic/giftConfig.json gives 1.0.2, and
                // duplicates collapse in the HashSet.
                hash.Add(item.Substring(0, item.IndexOf('/')));
            }

            return new VersionList(new List<string>(hash));
        }

        public override string ToString()
        {
            return SerializeTool.ListToString(list);
        }
    }
}
