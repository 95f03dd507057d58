/*
 * Creates a single shared instance on first use that fetches notify text through a version check
 * and passes it on to listeners. Start creates the text holder with handleOnUpdateText as its
 * callback, hands it to the version manager, and registers for the notify event. PrePurge
 * unregisters that handler, and Purge drops the instance.
 */
using System;
using System.Collections.Generic;

public class NotifySystem: ISubModule, IPurge, IUpdate
{
    static NotifySystem s_instance;
    NSNotifySystem.NotifyText notify = null;

    //显示消息事件
    public Action<string> Notify;
    //刷新notify内容
    public Action<string> RefreshNotify;

    public static NotifySystem Instance 
    {
        get
        {
            if(s_instance == null)
                s_instance = new NotifySystem();

            return s_instance;
        }
    }

    public void Init()
    {
    }

    public void Update()
    {
    }

    public void Purge()
    {
        // Clearing the field makes the next access to Instance build a new object.
        s_instance = null;
    }

    public void Start()
    {
        notify = new NSNotifySystem.NotifyText(handleOnUpdateText);
        QueryNewNotify(notify);

        //注册事件
        EventDispatchers.Regist(EventKeys.EventKey_Notify, handleOnNotify);
    }

    private void QueryNewNotify(IVersionStrategy version)
    {
        FileVersionMgr.Instance.CheckVersion_Version(version);
    }

    /// <summary>
    /// 处理显示notify事件
    /// </summary>
    /// <param name="e"></param>
    void handleOnNotify(Events.IEvent e)
    {
        // Until Start runs, notify is null, so notify events are only logged.
        if(notify == null)
        {
            UnityEngine.Debug.Log("notify null");
            return;
        }

        if (string.IsNullOrEmpty(notify.text))
            return ;

        if(Notify != null)
          Notify(notify.text);
    }

    /// <summary>
    /// 处理网络更新notify数据事件
    /// </summary>
    void handleOnUpdateText()
    {
        // Unlike handleOnNotify, this passes the text along even when it is empty.
        if(RefreshNotify != null)
           RefreshNotify(notify.text);
    }

    public void PrePurge()
    {
        EventDispatchers.Remove(EventKeys.EventKey_Notify, handleOnNotify);
    }
}
