/*
 * Collects shared game constants: split character arrays, fixed slot counts, colour tables and the
 * download URL roots. ServerHost chooses LocalServerHost when the saved Key_TestUpdate flag or
 * SceneControl.Instance.TestUpdate is set, and OfficialServerHost otherwise; both hosts resolve to
 * DownloadHost.Url("dalvivo/"). The two URL-root getters log the host, then append a name and
 * platformName to it.
 */
using UnityEngine;

public static class Const
{
    public static string NoneTableItem = "-1";

    public static readonly char[] stringSplitSymble1 = new char[] { ',' };
    public static readonly char[] stringSplitSymble2 = new char[] { ';' };
    public static readonly char[] stringSplitSymble3 = new char[] { ':' };
    public static readonly char[] stringSplitSymble4 = new char[] { '|' };
    public static readonly char[] stringSplitSymble5 = new char[] { '/' };

    public static readonly int StarSize = 3;
    public static readonly int StageTaskSize = 3;
    public static readonly int StageDropSize = 4;
    /// <summary>
    /// Five entries, indexed 0 to 4. Each channel is a 0–255 value divided by 255 because Color
    /// takes components from 0 to 1.
    /// </summary>
    public static readonly Color[] qualityColor = new Color[]{
        Color.white,
        new Color(36f / 255f, 1f, 0),
        new Color(0f, 197f / 255f, 1f),
        new Color(199f / 255f, 101f / 255f,1f),
        new Color(1f, 138f / 255f, 0) };
    public static readonly Color[] propertyColor = new Color[]{
         new Color(220f / 255f, 1, 0),
            Color.red,
        new Color(52f / 255f, 1, 237f / 255f),
        new Color(132f / 255f, 154f / 255f, 52f / 255f)
    };
    public const string Key_TestUpdate = "Key_TestUpdate";

    public static string LocalServerHost { get { return DownloadHost.Url("dalvivo/"); } }
    public static string OfficialServerHost { get { return DownloadHost.Url("dalvivo/"); } }
    public static string ServerHost
    {
        get
        {
            // Because || short-circuits, SceneControl.Instance is read only when the saved flag is
            // false.
            return PlayerData.GetBool(Key_TestUpdate, false) || SceneControl.Instance.TestUpdate ? LocalServerHost : OfficialServerHost;
        }
    }
    public static string DownloadUrlRoot_Channel
    {
        get
        {
            Debugger.Log("Using ServerHost: " + ServerHost);
            // Gives host plus bundle identifier, an underscore, the platform name and a trailing
            // slash, e.g. "…/dalvivo/<bundle>_Android/".
            return ServerHost + AndroidUtil.Instance.getBundleIdentifier() +"_"+ platformName + "/";
        }
    }
    public static string DownloadUrlRoot_Common
    {
        get
        {
            Debugger.Log("Using ServerHost: " + ServerHost);
            // Same shape as the channel root, but uses the common name derived from
            // Global.Instance.GameName instead of the bundle identifier.
            return ServerHost + SceneControl.GameNameTool.GetCommonName(Global.Instance.GameName) +"_"+ platformName + "/";
        }
    }
    public static string platformName = "Android";
}
