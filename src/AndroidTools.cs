using UnityEngine;

/// <summary>
/// The Java side of the payment and channel SDK.
/// </summary>
public static class AndroidTools
{
    const string SDKClass = "com.util.SDKControl";

    static AndroidJavaClass s_sdk;

    /// <summary>
    /// Static calls into the SDK's control class (pay, checkApkMd5 ...).
    /// </summary>
    public static AndroidJavaClass SDKControl
    {
        get
        {
            if (s_sdk == null)
            {
                s_sdk = new AndroidJavaClass(SDKClass);
            }
            return s_sdk;
        }
    }
}
