/// <summary>
/// The named sound effects; each one's clip is Resources/Sound/&lt;name&gt;.
/// </summary>
public enum EffectMusic
{
	Lightning,
	ReadGo,
	Unlock,
	Stone,
	HitHouse,
	HitDoor,
	HitDoorFirst,
	MapBoss,
	ForgeShake,
}
