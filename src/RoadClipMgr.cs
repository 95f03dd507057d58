using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Picks the next road clip of a group: the clip a sequence still owes, else a clip drawn by
/// weight among those no other clip leads to.
/// </summary>
public class RoadClipMgr
{
	string pendingClip = null;
	Vector3 lastStartPos;

	/// <summary>
	/// Returns "" when the group has no clip. sequentialEnding is true when the chosen clip ends
	/// its sequence. A start position behind the last one means a new track, so any owed clip is
	/// dropped.
	/// </summary>
	public string ChooseInGroup(int group, out bool sequentialEnding, Vector3 roadClipStartPos)
	{
		sequentialEnding = true;
		RoadClipConfig config = Global.Instance.configList.roadClipConfig;
		List<RoadClipConfig.Clip> clips = config.GetGroup(group);
		if (roadClipStartPos.z < lastStartPos.z)
		{
			pendingClip = null;
		}
		lastStartPos = roadClipStartPos;

		RoadClipConfig.Clip chosen = pendingClip != null ? config.GetClip(pendingClip) : null;
		if (chosen == null && clips != null)
		{
			chosen = Draw(clips);
		}
		if (chosen == null)
		{
			pendingClip = null;
			return string.Empty;
		}
		pendingClip = chosen.next;
		sequentialEnding = chosen.next == null;
		return chosen.name;
	}

	/// <summary>
	/// True while a sequence still owes its next clip.
	/// </summary>
	public bool HasPending
	{
		get { return pendingClip != null; }
	}

	static RoadClipConfig.Clip Draw(List<RoadClipConfig.Clip> clips)
	{
		HashSet<string> followers = new HashSet<string>();
		int total = 0;
		foreach (RoadClipConfig.Clip clip in clips)
		{
			if (clip.next != null) followers.Add(clip.next);
		}
		foreach (RoadClipConfig.Clip clip in clips)
		{
			if (!followers.Contains(clip.name)) total += Mathf.Max(0, clip.weight);
		}
		if (total <= 0)
		{
			return null;
		}
		int draw = Random.Range(0, total);
		foreach (RoadClipConfig.Clip clip in clips)
		{
			if (followers.Contains(clip.name)) continue;
			draw -= Mathf.Max(0, clip.weight);
			if (draw < 0) return clip;
		}
		return null;
	}
}
