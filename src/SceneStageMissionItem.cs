/// <summary>
/// A stage mission during a run, as the mission texts are built from it.
/// </summary>
public class SceneStageMissionItem
{
}
