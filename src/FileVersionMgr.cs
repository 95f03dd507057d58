using NSFileVersionMgr;

/// <summary>
/// The game's version file: "key=version" lines on the download server (Version.txt) and the copy
/// of the versions already taken (Version.txt in the persistent folder). Each IVersionStrategy is
/// told whether the server, the local copy or the built-in data is newest for its key. The server
/// file is fetched when Instance is first used, and again after a purge (a restart of the game).
/// </summary>
public class FileVersionMgr : IPurge
{
    const string LocalFile = "Version.txt";
    const string ServerFile = "Version.txt";

    static FileVersionMgr s_instance;

    public static FileVersionMgr Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new FileVersionMgr();
            }
            return s_instance;
        }
    }

    readonly FileVersionMgr_Private mVersion;

    FileVersionMgr()
    {
        mVersion = new FileVersionMgr_Private(LocalFile, ServerFile);
        mVersion.Init();
        PurgeMgr.Regist(this);
    }

    /// <summary>
    /// Calls the strategy back now, or once the server file has arrived (or failed).
    /// </summary>
    public void CheckVersion_Version(IVersionStrategy v)
    {
        mVersion.CheckVersion(v);
    }

    /// <summary>
    /// Records the server's version for the strategy's key as taken.
    /// </summary>
    public void WriteLocalVersion_Version(IVersionStrategy v)
    {
        mVersion.WriteLocalVersion(v);
    }

    public void PrePurge()
    {
    }

    public void Purge()
    {
        s_instance = null;
    }
}
