using System.Collections.Generic;

/// <summary>
/// The runner's speed by the time spent in the run (the SpeedTimeConfig row of SysConfig, as
/// JSON). When not Effective the speed follows the road clip the runner is on.
/// </summary>
public class SpeedTimeConfig
{
	public class SpeedTime
	{
		public float TimeStart;
		public float Speed;
	}

	public bool Effective;
	public float InitSpeed;

	/// <summary>
	/// Sorted by TimeStart.
	/// </summary>
	public List<SpeedTime> listSpeedTime = new List<SpeedTime>();
}
