/*
 * Holds a purge flag, and calls to both methods compile away unless UNITY_EDITOR is defined.
 */
using System.Diagnostics;

public static class PurgeCheckTool {
    static bool purged = false;

	[Conditional("UNITY_EDITOR")]
	public static void SetPurge(bool purge)
	{
		purged = purge;
	}

    [Conditional("UNITY_EDITOR")]
    public static void CheckPurge()
    {
    }
}
