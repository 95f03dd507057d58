using System.Collections.Generic;

/// <summary>
/// One activeness box: the activeness it needs and the items in it.
/// </summary>
[System.Serializable]
public class DailyActBoxItem
{
	public int activeness;
	public List<BaseItem> items = new List<BaseItem>();
}
