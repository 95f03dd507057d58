using UnityEngine;
using System;

public class InterveneRoadGen {
    private int iStartRoadIndex = -1;
    private int iEndRoadIndex = -1;
    private int iCurRoadSettingIndex = -1;
    private int iClipNumInCurRoadSetting = 0;
	private System.Action OnFinish;

	/// <summary>
	/// Both arguments are road IDs, mapped to indexes in listRoadSetting; an unknown ID throws
	/// KeyNotFoundException.
	/// </summary>
	public InterveneRoadGen(int startIndex, int endIndex, bool bossMode, System.Action onFinish = null) {
        iStartRoadIndex = TrackSetting.Instance.dictRoadIDIndex[startIndex];
        iEndRoadIndex = TrackSetting.Instance.dictRoadIDIndex[endIndex];
        IsBossMode = bossMode;
		OnFinish = onFinish;

        // preparation for which clip to generate next
        iCurRoadSettingIndex = iStartRoadIndex;
        iClipNumInCurRoadSetting = 0;
    }

	public bool IsBossMode {
		get; private set;
	}

    public GameObject FetchNewRoadPrefab(bool IncreaseClipNum, Vector3 roadClipStartPos) {
        TrackSetting.RoadSetting rs = null;

        // Prepare for choosing a new clip
        rs = TrackSetting.Instance.listRoadSetting[iCurRoadSettingIndex];

        // random select a clip
        bool sequentialEnding = false;
        string clipName = Global.Instance.roadClipMgr.ChooseInGroup(rs.iClipGroup, out sequentialEnding, roadClipStartPos);
        if (clipName.Length == 0) {
            Debugger.LogError("Error occurred during choose an random road clip in group #" + rs.iClipGroup);
            return null;
        }
        // Only a clip that ends a sequence counts toward the setting's clip total, so mid-sequence
        // clips never advance it.
        if (!sequentialEnding) IncreaseClipNum = false;

        GameObject goRoadClipPrefabToBeInstantiated = Global.Instance.roadMgr.FetchRoadPrefab(clipName);
        RoadClip road = goRoadClipPrefabToBeInstantiated.GetComponent<RoadClip>();
        road.RoadSettingIndex = iCurRoadSettingIndex;
		road.IsSequentialEnd = sequentialEnding;
		road.IsInterveneGenerated = true;

        // check if current road setting is complete exceeds settings
        if (IncreaseClipNum) {
            // Example: with iClipNum 3, the third counted clip moves on to the next road setting.
            if (++iClipNumInCurRoadSetting >= rs.iClipNum) {
                ++iCurRoadSettingIndex;

                // road settings exceeds, stop track management object
				if (!IsBossMode && iCurRoadSettingIndex > iEndRoadIndex && OnFinish != null) {
					OnFinish.Invoke();
				}
				else if (iCurRoadSettingIndex > iEndRoadIndex) {
					// when is boss mode, that's means need to create the road begin from that start one.
					iCurRoadSettingIndex = iStartRoadIndex;
				}

                iClipNumInCurRoadSetting = 0;
            }
        }

        return goRoadClipPrefabToBeInstantiated;
    }

}
