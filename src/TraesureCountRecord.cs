using System.Collections.Generic;
using System.Text;

/// <summary>
/// Hands out the treasure boxes picked up in runs (the drop-box stock of PropManager) one at a
/// time, and counts how many of each prop index were opened since Init.
/// </summary>
public class TraesureCountRecord
{
	private Dictionary<int, int> opened = new Dictionary<int, int>();

	public void Init()
	{
		opened.Clear();
	}

	/// <summary>
	/// The prop index of the next unopened box, taken out of the stock; 0 when none is left.
	/// </summary>
	public int GetTraesure()
	{
		int index = PropManager.Instance.TakeDropBox();
		if (index > 0)
		{
			int num;
			opened.TryGetValue(index, out num);
			opened[index] = num + 1;
		}
		return index;
	}

	public void Purge()
	{
		opened.Clear();
	}

	public override string ToString()
	{
		StringBuilder buffer = new StringBuilder();
		foreach (KeyValuePair<int, int> kvp in opened)
		{
			buffer.Append(kvp.Key).Append(':').Append(kvp.Value).Append('\n');
		}
		return buffer.ToString();
	}
}
