/// <summary>
/// The tutorial guides: the one running and the step it waits on. A step reported done for the
/// running guide moves it on; reports for another guide change nothing.
/// </summary>
public class GuideMgr
{
	static GuideMgr s_instance;
	public static GuideMgr Instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = new GuideMgr();
			}
			return s_instance;
		}
	}

	public GuideId curGuideId = GuideId.None;

	int cmdIndex;

	public void OnCmdDone(GuideId id)
	{
		if (id != GuideId.None && id == curGuideId)
		{
			cmdIndex++;
		}
	}
}
