using System;
using System.IO;
using System.Net;
using UnityEngine;

namespace NSGiftTool
{
    public class FileDownLoader
    {
        string murl;

        FileDownLoader(string url)
        {
            this.murl = url;
        }

        public static FileDownLoader Create(string url)
        {
            return new FileDownLoader(url);
        }

        /// <summary>
        /// 下载文件
        /// </summary>
        /// <param name="callback"></param>
        /// <param name="timeout"></param>
        public void DownLoadFile(Action<Stream> callback, int timeout = 5)
        {
            var m = WebRequest.Create(murl);
            Debug.Log("begin download file : " + m.RequestUri);
            var r = m.BeginGetResponse(GetAsyncCallback(callback), m);
        }

        AsyncCallback GetAsyncCallback(Action<Stream> cb)
        {
            return (result) =>
            {
                WebResponse response = null;
                try
                {
                    Debug.Log(murl + " is completed : " + result.IsCompleted);
                    var rq = result.AsyncState as WebRequest;
                    // Any exception in the request or the callback is logged and swallowed. A
                    // failed request hands the callback an empty stream, so its caller still ends.
                    response = rq.EndGetResponse(result);
                    //写入文件
                    cb(response.GetResponseStream());
                    //关闭流
                    response.Close();
                }
                catch (Exception e)
                {
                    Debug.LogError(e.ToString());
                    if (response == null)
                    {
                        cb(Stream.Null);
                    }
                }
            };
        }
    }
}
