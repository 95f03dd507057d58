/*
 * Static helper that shares a screenshot to WeChat Moments through the Social API. Init turns
 * sharing on only when an app key is configured. Share and IsValid both need that, plus an entry
 * for the current bundle id in the social config. Share captures the screen first and sends
 * capture.png from persistent data once the capture callback runs.
 */
using UnityEngine;

public class SocialSystem
{
    static bool useShare = false;

    public static void Init()
    {
        string appKey = CompileConfig.Instance.umengKey;
        if (string.IsNullOrEmpty(appKey))
        {
            return;
        }
        useShare = true;
        Social.SetAppKey(appKey);
    }

    public static void Share()
    {
        Debugger.Log("social share");
        if (!useShare)
        {
            return;
        }

        Social.SetTargetUrl(string.Empty);

        ConfigSocial cSocial = Global.Instance.setupMgr.configList.configSocial;
        ConfigSocial.Item item = null;
        if (!cSocial.TryGet(CompileConfig.Instance.bundleId, out item))
        {
            return;
        }
        Social.SetWechatAppIdAndSecret(item.appID, item.appSecret);
        CaptureScreenTool.Instance.Capture("capture", () =>
        {
            Social.DirectShare(Platform.WEIXIN_CIRCLE, string.Empty, Application.persistentDataPath + "/capture.png", null);
        });
        
    }

    public static bool IsValid()
    {
        if (!useShare)
        {
            return false;
        }
        ConfigSocial cSocial = Global.Instance.setupMgr.configList.configSocial;
        return cSocial.ContainKey(CompileConfig.Instance.bundleId);
    }
}
