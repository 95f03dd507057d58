/// <summary>
/// Shows itself only when the social system is valid, and clicking it shares.
/// </summary>
public class UIButtonShare : UIDisplayBase
{
	protected override void Init()
	{
		this.gameObject.SetActive(SocialSystem.IsValid());
	}

	public void handleOnClick()
	{
		SocialSystem.Share();
	}
}
