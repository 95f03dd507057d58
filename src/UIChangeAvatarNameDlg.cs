using UnityEngine;

/// <summary>
/// The rename dialog: the name typed into the field goes to the server, and the dialog closes once
/// the player is renamed; a name the server refuses leaves it open with a hint.
/// </summary>
public class UIChangeAvatarNameDlg : UIDisplayBase
{
	[SerializeField]
	UIInput nameInput;

	[SerializeField]
	GameObject refused;

	protected override void OnShow()
	{
		refused.SetActive(false);
		GlobalDispatcher.registEvent("Event_ChangeNameSucceeded", ChangeNameResult);
	}

	protected override void OnHide()
	{
		GlobalDispatcher.removeEvent("Event_ChangeNameSucceeded", ChangeNameResult);
	}

	void ChangeNameResult(Events.IEvent e)
	{
		if (e.getBool())
		{
			Destroy(gameObject);
		}
		else
		{
			refused.SetActive(true);
		}
	}

	public void handleOnOk()
	{
		string name = nameInput.value.Trim();
		if (string.IsNullOrEmpty(name))
		{
			return;
		}
		refused.SetActive(false);
		NetRoutine.ChangeAvatarName(name);
	}

	public void handleOnClose()
	{
		Destroy(gameObject);
	}
}
