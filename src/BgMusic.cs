/// <summary>
/// The background music tracks; each one's clip is Resources/Sound/Music/&lt;name&gt;.
/// </summary>
public enum BgMusic
{
	Boss,
}
