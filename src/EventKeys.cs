/// <summary>
/// Keys of the events sent through EventDispatchers; each key is a distinct number.
/// </summary>
public static class EventKeys
{
    public const int EventKey_NextWindowNode = 1;
    public const int EventKey_CloseTreasureTip = 2;
    public const int EventKey_CloseUnlockRoleTip = 3;
    public const int EventKey_CollectSuccessTip = 4;
    public const int EventKey_DailySignClose = 5;
    public const int EventKey_EndlessScore = 6;
    public const int EventKey_JumpAddGold = 7;
    public const int EventKey_MissionSynsFromServer = 8;
    public const int EventKey_Notify = 9;
    public const int EventKey_ScoreMissionFinish = 10;
    public const int EventKey_StageRole = 11;
}
