/// <summary>
/// Notice box derived from warn box; Start empty, response always default.
/// </summary>
public class MessageResponseBox_Notice : MessageResponseBox_Warn
{
	public override void Start()
	{
	}

	public override MessageResponse GetResponseOption()
	{
		return default(MessageResponse);
	}
}
