/// <summary>
///  ÂºÄÂÖ≥Âä®ÊÄÅÁîüÊàêLogrController
/// </summary>
[System.Serializable]
public class LogEnable
{
    /// <summary>
    /// The class's only field, set in the inspector under the Umeng Log header.
    /// </summary>
    [UnityEngine.Header("Umeng Log")]
    public bool Umeng;

    public LogEnable()
    {
    }
}
