using UnityEngine;

/// <summary>
/// The cooldown cover over a skill icon: SwitchCover turns it on or off, and the event given to
/// RegisterEvent turns it off.
/// </summary>
public class CDCover : MonoBehaviour
{
	[SerializeField]
	private GameObject cover;

	private string eventKey;

	public void RegisterEvent(string key)
	{
		RemoveEvent();
		eventKey = key;
		GlobalDispatcher.registEvent(eventKey, cb_off);
	}

	public void SwitchCover(bool on)
	{
		if (cover != null)
		{
			cover.SetActive(on);
		}
	}

	void OnDestroy()
	{
		RemoveEvent();
	}

	void RemoveEvent()
	{
		if (eventKey != null)
		{
			GlobalDispatcher.removeEvent(eventKey, cb_off);
			eventKey = null;
		}
	}

	void cb_off(Events.IEvent e)
	{
		SwitchCover(false);
	}
}
