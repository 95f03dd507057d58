/*
 * Calls the Android Java class com.plugin.update.CheckUpdate through Unity's JNI bridge. Init
 * passes the key and channel, and CheckUpdate enables the plugin's logging before running a check.
 */
using UnityEngine;

/// <summary>
/// APK在线更新
/// </summary>
public static class APKVersionUpdate
{
    public static void Init(string key,string channel)
    {
        using (AndroidJavaClass plugin = new AndroidJavaClass("com.plugin.update.CheckUpdate"))
        {
            plugin.CallStatic("Init", key,channel);
        }
    }

    public static void CheckUpdate() {
        using (AndroidJavaClass plugin = new AndroidJavaClass("com.plugin.update.CheckUpdate"))
        {
            plugin.CallStatic("EnableLog");
            plugin.CallStatic("Check");
        }
    }
}
