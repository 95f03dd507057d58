using System;
using System.Collections.Generic;

/// <summary>
/// Where bosses meet the runner in an endless run (the BossDistanceConfig row of SysConfig, as
/// JSON): at each distance of listDistance, in metres from the start, the road forks (the road
/// ForkRoadID of TrackSetting); its middle way leads to the next boss's road.
/// </summary>
[Serializable]
public class BossDistanceConfig
{
	public int ForkRoadID;
	public List<int> listDistance = new List<int>();
}
