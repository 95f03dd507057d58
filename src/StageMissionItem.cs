/// <summary>
/// One mission of a stage, as the stage's mission texts are built from it.
/// </summary>
public class StageMissionItem
{
}
