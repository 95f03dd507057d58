/// <summary>
/// The answer a message box gives.
/// </summary>
public enum MessageResponse
{
	None,
	Ok,
	Cancel
}
