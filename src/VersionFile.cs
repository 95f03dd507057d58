using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The versions of the downloadable files built into the game.
/// </summary>
public class VersionFile : ScriptableObject
{
    public List<VersionInfo> versionList;
}
