/// <summary>
/// Names under which spending is reported to analytics.
/// </summary>
public static class UmengItem
{
	public const string Pack = "Pack";
	public const string TenTreasure = "TenTreasure";
	public const string SkillLevUp = "SkillLevUp";
	public const string Revive = "Revive";
}
