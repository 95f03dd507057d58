namespace FishEye
{
    /// <summary>
    /// Logger of the FishEye code; shares the switch and output of the global Debugger.
    /// </summary>
    public static class Debugger
    {
        public static void LogError(object message)
        {
            global::Debugger.LogError(message);
        }
    }
}
