using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// The track a run is built on (Resources/Dalvivo/TrackSetting.txt): road settings in order, each
/// naming its road ID, the road clip group its clips are drawn from, how many clips it lasts and
/// the runner's speed on it. IDs from 10000 are the boss roads and the fork before them, and from
/// 100000 the day-time transition roads, both outside the track.
/// </summary>
public class TrackSetting
{
	public const int TransRoadIDStart = 100000;
	public const int BossRoadIDStart = 10000;

	public class RoadSetting
	{
		public int iRoadID;
		public int iClipGroup;
		public int iClipNum;
		public float fSpeed;
	}

	static TrackSetting s_instance;
	public static TrackSetting Instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = new TrackSetting();
			}
			return s_instance;
		}
	}

	public List<RoadSetting> listRoadSetting = new List<RoadSetting>();

	/// <summary>
	/// Road ID to its index in listRoadSetting.
	/// </summary>
	public Dictionary<int, int> dictRoadIDIndex = new Dictionary<int, int>();

	TrackSetting()
	{
		foreach (List<string> row in SetupMgr.ReadTable("TrackSetting"))
		{
			RoadSetting rs = new RoadSetting();
			rs.iRoadID = int.Parse(row[0]);
			rs.iClipGroup = int.Parse(row[1]);
			rs.iClipNum = int.Parse(row[2]);
			rs.fSpeed = float.Parse(row[3], CultureInfo.InvariantCulture);
			dictRoadIDIndex[rs.iRoadID] = listRoadSetting.Count;
			listRoadSetting.Add(rs);
		}
	}

	/// <summary>
	/// The first and the last road ID of the track; false when the table has no track road.
	/// </summary>
	public bool GetTrackRange(out int first, out int last)
	{
		first = last = -1;
		foreach (RoadSetting rs in listRoadSetting)
		{
			if (rs.iRoadID >= BossRoadIDStart)
			{
				continue;
			}
			if (first < 0)
			{
				first = rs.iRoadID;
			}
			last = rs.iRoadID;
		}
		return first >= 0;
	}
}
