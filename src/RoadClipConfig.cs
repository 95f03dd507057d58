using System.Collections.Generic;

/// <summary>
/// Road clips by group. Row: group, clip name, weight, name of the clip that must follow it
/// ("-1" when the clip ends its sequence).
/// </summary>
public class RoadClipConfig : IConfig
{
	public class Clip
	{
		public int group;
		public string name;
		public int weight;
		public string next;
	}

	Dictionary<int, List<Clip>> groups = new Dictionary<int, List<Clip>>();
	Dictionary<string, Clip> byName = new Dictionary<string, Clip>();

	public void resetData(List<List<string>> data)
	{
		groups.Clear();
		byName.Clear();
		foreach (List<string> line in data)
		{
			Clip clip = new Clip();
			clip.group = int.Parse(line[0]);
			clip.name = line[1];
			clip.weight = int.Parse(line[2]);
			clip.next = line[3] == "-1" ? null : line[3];
			if (!groups.ContainsKey(clip.group))
			{
				groups[clip.group] = new List<Clip>();
			}
			groups[clip.group].Add(clip);
			byName[clip.name] = clip;
		}
	}

	public List<Clip> GetGroup(int group)
	{
		List<Clip> list;
		return groups.TryGetValue(group, out list) ? list : null;
	}

	public Clip GetClip(string name)
	{
		Clip clip;
		return byName.TryGetValue(name, out clip) ? clip : null;
	}
}
