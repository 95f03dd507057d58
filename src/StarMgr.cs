/// <summary>
/// Stars won on each stage (0 to 3), kept in player data under Key_StageStar + stage id by the
/// code that ends a stage.
/// </summary>
public class StarMgr
{
	public const string Key_StageStar = "StageStar_";

	public int getStarByStageId(int stageId)
	{
		return PlayerData.GetInt(Key_StageStar + stageId, 0);
	}
}
