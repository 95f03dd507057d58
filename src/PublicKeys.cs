using System;

/// <summary>
/// The game's anti-cheat check, sent with the endless score so the server can leave a cheated
/// score off the ladder.
/// </summary>
[Serializable]
public class PublicKeys
{
    /// <summary>
    /// True when the installed package fails the SDK's signature check, i.e. was modified.
    /// </summary>
    public bool IsCheating()
    {
        return !AndroidUtil.Instance.checkApk();
    }
}
