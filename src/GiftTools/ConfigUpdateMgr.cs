/*
 * Keeps a local copy of config files under the persistent data folder in step with a server
 * listing. CheckUpdate downloads the server's md5.json, a JSON object mapping each relative file
 * path to a hash. It then deletes local files the listing no longer names and downloads each file
 * whose hash differs from the local md5.json cache. Each successful download rewrites that cache
 * at once, so a partly failed run keeps its progress and the failed files are retried on the next
 * check. Progress and error text gather in the static Message, and OnFinish reports the outcome
 * once every request has answered.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

namespace GiftTools
{

    public class ConfigUpdateMgr
    {
        static ConfigUpdateMgr s_instance;

        /// <summary>
        /// Root folder for downloaded configs and the md5.json cache. It ends with a slash, so
        /// relative names from the server are appended to it directly.
        /// </summary>
        static readonly string LocalConfigsPath = Application.persistentDataPath + "/Configs/";
        /// <summary>
        /// PlayerPrefs key read by url; only the value 1 makes url return a server address.
        /// </summary>
        public static readonly string Key_Local = "Key_Local";

        public static ConfigUpdateMgr Instance
        {
            get
            {
                if (s_instance == null)
                    s_instance = new ConfigUpdateMgr();
                return s_instance;
            }
        }

        /// <summary>
        /// 发送ftp请求
        /// </summary>
        /// <param name="OnFinish"></param>
        public void CheckUpdate(System.Action<bool> OnFinish)
        {
            // Message is cleared here, so it holds only the text of the latest check.
            Message = string.Empty;

            EditorState.Instance.ChangeState(State.Loadding);

            FileDownloadMgr.Download(url + "md5.json", (DownloadResult res, WWW www) =>
            {
                switch (res)
                {
                    case DownloadResult.Success:
                        // The server listing is expected to be a JSON object whose keys are
                        // relative file paths and whose values are hash strings.
                        Hashtable hashResult = (Hashtable)MiniJSON.jsonDecode(www.text);

                        // Stale entries are removed first. GetNewFiles then reloads the cache from
                        // disk and so sees the pruned table.
                        DeleteInvalidFiles(hashResult);

                        //检查配置是否有改动
                        Dictionary<string, string> fileMd5table = GetNewFiles(hashResult);

                        if (fileMd5table == null || fileMd5table.Count == 0)
                        {
                            Message += "未检测到更新文件";
                            OnFinish(true);
                        }
                        else
                        {
                            // OnFinish is passed on, and DownLoadFiles calls it once every file
                            // request has answered.
                            DownLoadFiles(fileMd5table, OnFinish);
                        }
                        break;
                    case DownloadResult.TimeOut:
                        Message += "检测超时";
                        OnFinish(false);
                        break;
                    case DownloadResult.Error:
                        Message += www.error;
                        OnFinish(false);
                        break;
                }
            }, 10);
        }

        /// <summary>
        /// 获取版本列表
        /// </summary>
        /// <returns></returns>
        public List<string> GetVersionList()
        {
            var localMd5 = GetLocalMD5s();
            var list = new List<string>();
            foreach (string name in localMd5.Keys)
            {
                list.Add(name);
            }
            return list;
        }

        /// <summary>
        /// 对比相同的
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        Dictionary<string, string> GetNewFiles(Hashtable json)
        {
            Hashtable localJson = GetLocalMD5s();
            var dic = new Dictionary<string, string>();

            foreach (string fileConfigPath in json.Keys)
            {
                var value = (string)json[fileConfigPath];

                // A file missing from the local cache looks up null, which never equals the server
                // hash, so it is treated as new. Example: server {a.json: h1, b.json: h2} against
                // local {a.json: h1} returns only {b.json: h2}.
                if (value.Equals(localJson[fileConfigPath]))
                {
                    //相同
                }
                else
                {
                    //不相同，返回
                    dic[fileConfigPath] = value;
                }
            }

            return dic;
        }

        /// <summary>
        /// 获取对比的文件集合
        /// </summary>
        /// <param name="serverJson"></param>
        void DeleteInvalidFiles(Hashtable serverJson)
        {
            //已经下载的文件集合
            Hashtable localJson = GetLocalMD5s();
            //比对得出的文件列表
            var result = GetInvalidFileList(serverJson, localJson);
            // GetInvalidFileList returns null when the cache is empty, so a first run deletes
            // nothing.
            if (result == null || result.Count == 0)
                return;
            //删除无效的文件
            foreach (var fileConfigPath in result)
            {
                // The entry is dropped from the cache even when its path lies outside the config
                // folder; in that case the file itself is left alone.
                localJson.Remove(fileConfigPath);
                if (!IsInLocalConfigs(LocalConfigsPath + fileConfigPath))
                    continue;
                File.Delete(LocalConfigsPath + fileConfigPath);
                Debugger.Log("删除无效文件: " + fileConfigPath);
            }

            // The pruned cache is written back only when at least one entry was invalid.
            SaveToFile(LocalConfigsPath + "md5.json", localJson.toJson());
        }

        /// <summary>
        /// 获取无效文件列表
        /// </summary>
        /// <param name="serverJson">服务器json</param>
        /// <param name="localJson">本地json</param>
        /// <returns></returns>
        List<string> GetInvalidFileList(Hashtable serverJson, Hashtable localJson)
        {
            // With no local cache there is nothing to remove.
            if (localJson == null || localJson.Count == 0)
            {
                return null;
            }

            List<string> result = new List<string>();

            // An entry is invalid when the local cache names it but the server listing does not;
            // hash values are not compared here.
            foreach (string item in localJson.Keys)
            {
                if (!serverJson.ContainsKey(item))
                {
                    result.Add(item);
                }
            }

            return result;
        }

        /// <summary>
        /// 批量下载文件
        /// </summary>
        /// <param name="files"></param>
        /// <param name="OnFinish"></param>
        void DownLoadFiles(Dictionary<string, string> files, System.Action<bool> OnFinish)
        {
            // downFiles lists the requests still pending. Each callback removes its own file, and
            // the callback that empties the list calls OnFinish, whatever order the answers come
            // in.
            var downFiles = new List<string>(files.Keys);
            // All callbacks share one cache table, updated on each success. As a result, the
            // md5.json written by the last success holds every file fetched in this run.
            var fileMd5table = GetLocalMD5s();

            bool error = false;

            //下载文件
            foreach (var item in files)
            {
                // Copied to locals so that each callback keeps its own file name and hash.
                var file = item.Key;
                var md5 = item.Value;

                FileDownloadMgr.Download(url + file, (res, www) =>
                {
                    // The file is removed before its result is handled, so a failed or rejected
                    // file still counts as answered.
                    downFiles.Remove(file);
                    switch (res)
                    {
                        case DownloadResult.Success:
                            // A server name that resolves outside the config folder is refused and
                            // reported as a failure, and its hash is not cached.
                            if (!IsInLocalConfigs(LocalConfigsPath + file))
                            {
                                Message += string.Format("下载文件《{0}》失败!错误信息：{1} \n", file, "路径无效");
                                if (!error)
                                    error = true;
                                break;
                            }
                            SaveToFile(LocalConfigsPath + file, www.text);
                            // The hash is recorded only after the file is written. A file whose
                            // download fails therefore keeps its old hash, or none, and is
                            // downloaded again on the next check.
                            fileMd5table[file] = md5;
                            SaveToFile(LocalConfigsPath + "md5.json", fileMd5table.toJson());
                            Message += file + " 下载成功\n";
                            break;
                        case DownloadResult.Error:
                            Message += string.Format("下载文件《{0}》失败!错误信息：{1} \n", file, www.error);
                            if (!error)
                                error = true;
                            break;
                        case DownloadResult.TimeOut:
                            if (!error)
                                error = true;
                            Message += string.Format("下载文件《{0}》超时 \n", file);
                            break;
                    }

                    if (downFiles.Count == 0)
                    {
                        OnFinish(!error);
                    }
                }, 5);
            }
        }

        /// <summary>
        /// 获取md5 缓存
        /// </summary>
        /// <returns></returns>
        Hashtable GetLocalMD5s()
        {
            // A missing file, empty text or a null decode result each give an empty table rather
            // than null.
            FileInfo file = new FileInfo(LocalConfigsPath + "md5.json");
            if (!file.Exists)
            {
                return new Hashtable();
            }
            var text = File.ReadAllText(file.FullName);
            if (string.IsNullOrEmpty(text))
            {
                return new Hashtable();
            }
            var result = (Hashtable)MiniJSON.jsonDecode(text);
            if (result == null) result = new Hashtable();
            return result;
        }

        /// <summary>
        /// Both paths are made absolute before comparing, so a name whose '..' segments climb out
        /// of the folder fails the prefix test. The length test rejects the folder itself, and any
        /// exception from resolving an invalid path counts as outside.
        /// </summary>
        static bool IsInLocalConfigs(string path)
        {
            try
            {
                var root = Path.GetFullPath(LocalConfigsPath);
                var full = Path.GetFullPath(path);
                return full.StartsWith(root, StringComparison.Ordinal) && full.Length > root.Length;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Creates the parent folder when it is missing, so server names with subfolders can be
        /// saved. File.WriteAllText then replaces any existing file.
        /// </summary>
        static void SaveToFile(string path, string text)
        {
            var dir = Path.GetDirectoryName(path);

            var file = new DirectoryInfo(dir);
            if (!file.Exists)
            {
                file.Create();
            }

            File.WriteAllText(path, text);
        }

        static string url
        {
            get
            {
                // Any other value of the Key_Local preference yields an empty base address.
                if (PlayerPrefs.GetInt(Key_Local, 0) == 1)
                {
                    return DownloadHost.Url("GiftTool/");
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Shared progress and error text, appended to by CheckUpdate and DownLoadFiles and set
        /// only from this class or a derived one.
        /// </summary>
        public static string Message { get; protected set; }
    }
}
