/// <summary>
/// One step of a guide (GuideItem.cmdList).
/// </summary>
[System.Serializable]
public class GuideCmd
{
}
