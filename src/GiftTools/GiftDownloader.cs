using System;
using UnityEngine;

namespace GiftTools
{
    public class GiftDownloader
    {
        /// <summary>
        /// Uses the same Key_Local switch as ConfigUpdateMgr and is empty when it is off.
        /// </summary>
        private static string serverUrl
        {
            get
            {
                if (PlayerPrefs.GetInt("Key_Local", 0) == 1)
                {
                    return DownloadHost.Url("Dalvivo/");
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Reports 0 with the file text on success. Reports 1 when the error contains HTTP status 404
        /// (file not found), meaning no config for that version. Reports 2 for any other error or
        /// a timeout.
        /// </summary>
        public GiftDownloader(string version, Action<int, string> onResult)
        {
            var cfg = serverUrl + version + "/Dynamic/giftConfig.json";
            Debugger.Log("下载礼包配置 ： " + cfg);
            FileDownloadMgr.Download(cfg, (res, www) =>
            {
                switch (res)
                {
                    case DownloadResult.Success:
                        onResult(0, www.text);
                        break;
                    case DownloadResult.Error:
                        if (www.error.Contains("404"))
                        {
                            onResult(1, string.Empty);
                        }
                        else
                        {
                            onResult(2, string.Empty);
                        }
                        break;
                    case DownloadResult.TimeOut:
                        onResult(2, string.Empty);
                        break;
                }
            }, 3);
        }
    }

}
