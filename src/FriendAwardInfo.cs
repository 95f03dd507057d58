/// <summary>
/// One friend award tier (SysConfig friendAwardList): reached when a friend's score mission id gets
/// to lev; the last tier pays per run count instead.
/// </summary>
public class FriendAwardInfo
{
	public int lev;
	public BaseItem award;
}
