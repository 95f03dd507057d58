/// <summary>
/// The tab the TopRun window opens on (its param: 0 the ladder, 2 the event ranking).
/// </summary>
public enum TopRunWindowType
{
	MountLadder = 0,
	CollectRank = 2,
}
