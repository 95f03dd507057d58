using System;

/// <summary>
/// The one setting behind every download and FTP server address the game names: the environment
/// variable GAME_DOWNLOAD_URL, else a file server on this machine. Read on every use, so a change
/// applies at once.
/// </summary>
public static class DownloadHost
{
    public const string EnvName = "GAME_DOWNLOAD_URL";
    public const string DefaultUrl = "http://127.0.0.1:8765/";

    /// <summary>
    /// The server root, always ending with "/".
    /// </summary>
    public static string BaseUrl
    {
        get
        {
            string url = Environment.GetEnvironmentVariable(EnvName);
            if (string.IsNullOrEmpty(url))
            {
                url = DefaultUrl;
            }
            return url.EndsWith("/") ? url : url + "/";
        }
    }

    /// <summary>
    /// A path below the server root, e.g. Url("dalvivo/") gives "http://127.0.0.1:8765/dalvivo/".
    /// </summary>
    public static string Url(string path)
    {
        return BaseUrl + path;
    }
}
