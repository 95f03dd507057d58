using UnityEngine;

/// <summary>
/// Draws the run's road clips along the track's road settings. A stage's track ends with its last
/// road setting (onFinish is called then); the endless track starts over from its first.
/// </summary>
public class PrefabGenerator
{
	static PrefabGenerator s_instance;
	public static PrefabGenerator Instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = new PrefabGenerator();
			}
			return s_instance;
		}
	}

	InterveneRoadGen gen;
	bool endless;
	System.Action onFinish;

	/// <summary>
	/// Starts drawing from the track's first road setting; false when the table has no track.
	/// </summary>
	public bool Begin(bool endless, System.Action onFinish)
	{
		int first, last;
		gen = null;
		this.endless = endless;
		this.onFinish = onFinish;
		if (!TrackSetting.Instance.GetTrackRange(out first, out last))
		{
			Debugger.LogError("TrackSetting has no track road");
			return false;
		}
		gen = new InterveneRoadGen(first, last, endless, onFinish);
		return true;
	}

	/// <summary>
	/// Goes on from the road setting at index (a branch of the road chose it).
	/// </summary>
	public void ResetRoadStartSettingIndex(int index)
	{
		int first, last;
		if (index < 0 || index >= TrackSetting.Instance.listRoadSetting.Count || !TrackSetting.Instance.GetTrackRange(out first, out last))
		{
			return;
		}
		gen = new InterveneRoadGen(TrackSetting.Instance.listRoadSetting[index].iRoadID, last, endless, onFinish);
	}

	/// <summary>
	/// The next clip's prefab, or null when the track is over or no clip could be drawn.
	/// </summary>
	public GameObject FetchNext(Vector3 startPos)
	{
		return gen != null ? gen.FetchNewRoadPrefab(true, startPos) : null;
	}

	/// <summary>
	/// No more clips after the track's end.
	/// </summary>
	public void Stop()
	{
		gen = null;
	}
}
