using System.Collections.Generic;

/// <summary>
/// One stage as the stage table (Resources/Dalvivo/ConfigStage.txt) describes it.
/// </summary>
public class StageInfo
{
	public int stageIndex;
	public StageManager.StageType stageType;
	public string name;

	/// <summary>
	/// Columns in order: stage index, stage type (a StageManager.StageType name), name.
	/// </summary>
	public static StageInfo Parse(List<string> row)
	{
		StageInfo info = new StageInfo();
		info.stageIndex = int.Parse(row[0]);
		info.stageType = (StageManager.StageType)System.Enum.Parse(typeof(StageManager.StageType), row[1]);
		info.name = row.Count > 2 ? row[2] : string.Empty;
		return info;
	}
}
