/*
 * Sends form posts to server URLs as coroutines and reports each outcome to a callback as Success,
 * Fail or TimeOut. setQQ chains two requests: it posts uid and mid to the task query URL, and only
 * when that reply's text is "0" posts the full contact form to the setqq URL with the caller's
 * callback. Any other reply, or a failed query, goes straight to that callback. Instance holds the
 * first ServerTool that wakes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class NetworkTask
{
	public string URL;
	/// <summary>
	/// Seconds SendToServer waits before reporting TimeOut.
	/// </summary>
	public float outTime = 3.0f;
	public int TaskID;
	public ServerOpt opt;
	public Action<Params.Param,ServerResult> TaskCallBack;
    public WWWForm wwwForm;
}


public class ServerTool:MonoBehaviour
{
	public static ServerTool Instance;
	// The contact service lives on the download server (DownloadHost).
	public static string setqqPath { get { return DownloadHost.Url("setqq"); } }

    public static string taskquery { get { return DownloadHost.Url("taskquery"); } }
	
	
	void Awake()
	{
		// Later instances leave Instance pointing at the first one.
		if(ServerTool.Instance==null)
		{
			ServerTool.Instance=this;
		}
	}
	// Use this for initialization
	void Start ()
	{
		
	}
	// Update is called once per frame
	void Update ()
	{
		
	}


	public IEnumerator SendToServer(NetworkTask task)
	{
		Debug.Log("SendToServer");
		var hasTimedOut=false;
		var sch=ScheduleObject.Create();
			
		// The timer advances only inside the wait loop by Time.deltaTime, so with the default 3.0
		// a request still pending after about 3 seconds of frames ends as TimeOut.
		sch.AddSchedule(task.outTime,()=>{
			hasTimedOut=true;
		});
			
		using(var www=new WWW(task.URL,task.wwwForm))
		{
			while(!www.isDone&&!hasTimedOut)
			{
				sch.Update(Time.deltaTime);
				yield return null;
			}

            if (hasTimedOut)
			{
				Debugger.Log(string.Format("Send To Server failed from {0} with error : {1}",task.URL,www.error));
				// A timeout wins even if the request also failed; the callback receives the WWW as
				// it stands, before the using block disposes it.
				if(task.TaskCallBack!=null)task.TaskCallBack(Params.Factory.Create(www),ServerResult.TimeOut);
			}
			else
			{
				var noError=string.IsNullOrEmpty(www.error);
				if(noError)
				{
					Debugger.Log(string.Format("Send To Server success form :{0}",task.URL));
				
					if(task.TaskCallBack!=null)task.TaskCallBack(Params.Factory.Create(www),ServerResult.Success);
				
				}
				else
				{
                    if (task.TaskCallBack != null) task.TaskCallBack(Params.Factory.Create(www), ServerResult.Fail);
					Debugger.Log(string.Format("Send To Server from {0} with error : {1}",task.URL,www.error));
				}
			}
			yield return null;
		
		}
	}


    public void setQQ( string qq, int mtype, int mid, string mname, Action <Params.Param, ServerResult> cb)
    {

        NetworkTask task = new NetworkTask();
        task.URL = taskquery;
        task.wwwForm = new WWWForm();
        task.wwwForm.AddField("uid", UserInfo.UserID);
        task.wwwForm.AddField("mid", mid);
        task.TaskCallBack = (param, result) =>
        {
            if (result == ServerResult.Success)
            {
                WWW www = param.GetWWW();
                // Only a reply of "0" triggers the setqq post; any other text is reported to cb as
                // Success with this query reply.
                if (www.text == "0")
                {
                    NetworkTask st = new NetworkTask();
                    st.URL = setqqPath;
                    st.wwwForm = new WWWForm();
                    st.wwwForm.AddField("uid", UserInfo.UserID);
                    st.wwwForm.AddField("sid", UserInfo.SocialID);
                    st.wwwForm.AddField("uname", UserInfo.AvatarName);
                    st.wwwForm.AddField("channel", UserInfo.InstallChannel);

                    st.wwwForm.AddField("qq", qq);
                    st.wwwForm.AddField("mtype", mtype);
                    st.wwwForm.AddField("mid", mid);
                    st.wwwForm.AddField("mname", mname);
                    st.TaskCallBack = cb;
                    StartCoroutine(SendToServer(st));
                }
                else
                {
                    cb(Params.Factory.Create(www),ServerResult.Success);
                }
            }
            else
            {
                // Fail and TimeOut from the query pass through unchanged.
                cb(param, result);
            }
        };
        StartCoroutine(SendToServer(task));
    }
	
}
