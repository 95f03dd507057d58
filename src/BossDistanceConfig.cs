using System;

/// <summary>
/// Where bosses meet the runner (the BossDistanceConfig row of SysConfig, as JSON). The boss
/// order keeps it; a boss now comes at each boss road of the track.
/// </summary>
[Serializable]
public class BossDistanceConfig
{
}
