/*
 * Collects a QQ number: Start prefills the input from the saved "PlayerQQ" value, and
 * HandSendPlayerQQ saves the input locally and sends it with the activity fields, which callers
 * set before submitting. Both the server reply and HandOnClose call cbFunc when it is set, then
 * destroy the dialog's GameObject.
 */
using System;
using DotaProto;
using UnityEngine;

public class QQInfoDlg : MonoBehaviour {
    public Action cbFunc = null;   //关闭后回调

    public UIInput QQLabel;

    //活动信息
    [HideInInspector]
    public int ActivityId;    //活动Id
    [HideInInspector]
    public string ActivityName = string.Empty;  //活动名字
    [HideInInspector]
    public int TypeId;   //用户操作类型

    void Start() {
        // With nothing saved the default is empty, so the input keeps its own value.
        var szQQ = PlayerData.GetString ("PlayerQQ", string.Empty);
        if (szQQ.Length > 0) {
            QQLabel.value = szQQ;
        }
    }

    void Update() {
    }

    public void HandSendPlayerQQ() {
        int type = 1;

        // The string is only logged, and type is fixed at 1.
        var content = string.Format("{0},{1},{2},{3},{4},{5}", UserInfo.UserID, UserInfo.AvatarName, UserInfo.InstallChannel, QQLabel.value, DateTime.Now, type);
        PlayerData.SetString("PlayerQQ", QQLabel.value);
        Debug.Log(content);

        ServerTool.Instance.setQQ(
            QQLabel.value,
            TypeId,
            ActivityId,
            ActivityName,
            (param, result) => {
                Debug.Log("setQQ------------------param:" + param.GetWWW().text + "result" + result);
                if (this.cbFunc != null) {
                    this.cbFunc();
                }
                UnityEngine.GameObject.Destroy(this.gameObject);
            });

    }

    public void HandOnClose() {
        if (this.cbFunc != null) {
            this.cbFunc();
        }
        UnityEngine.GameObject.Destroy(this.gameObject);
    }
}
