using UnityEngine;

/// <summary>
/// The running tutorial guide. A screen reports each step the player has done with OnCmdDone;
/// when it is the running guide's step, the guide ends and is kept as finished.
/// </summary>
public class GuideMgr : MonoBehaviour
{
	const string Key_GuideFinish = "Key_GuideFinish_";

	static GuideMgr s_instance;
	public static GuideMgr Instance
	{
		get
		{
			if (!s_instance)
			{
				s_instance = new GameObject("GuideMgr").AddComponent<GuideMgr>();
			}
			return s_instance;
		}
	}

	public GuideId curGuideId = GuideId.None;

	void Awake()
	{
		s_instance = this;
	}

	public void OnCmdDone(GuideId id)
	{
		if (id == GuideId.None || id != curGuideId)
		{
			return;
		}
		PlayerData.SetBool(Key_GuideFinish + (int)id, true);
		curGuideId = GuideId.None;
	}
}
