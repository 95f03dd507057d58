using UnityEngine;

/// <summary>
/// A warning message box: it only answers Ok.
/// </summary>
public class MessageResponseBox_Warn : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual MessageResponse GetResponseOption()
	{
		return MessageResponse.Ok;
	}
}
