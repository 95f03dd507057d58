/// <summary>
/// The game's logger: passes messages to the engine's Debug only while EnableLog is on.
/// </summary>
public static class Debugger
{
    /// <summary>
    /// On until the start-up reads the saved debug switch.
    /// </summary>
    public static bool EnableLog = true;

    public static void Log(object message)
    {
        if (EnableLog)
        {
            UnityEngine.Debug.Log(message);
        }
    }

    public static void LogWarning(object message)
    {
        if (EnableLog)
        {
            UnityEngine.Debug.LogWarning(message);
        }
    }

    public static void LogError(object message)
    {
        if (EnableLog)
        {
            UnityEngine.Debug.LogError(message);
        }
    }
}
