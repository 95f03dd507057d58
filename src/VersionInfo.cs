using System;

/// <summary>
/// One downloadable file (asset bundle or config) and its version number.
/// </summary>
[Serializable]
public class VersionInfo
{
    public string Name;
    public int Version;

    public VersionInfo()
    {
    }

    public VersionInfo(string name, int version)
    {
        Name = name;
        Version = version;
    }
}
