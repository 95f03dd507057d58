using UnityEngine;

/// <summary>
/// The run window's popup when the runner picks up a gem a boss dropped: each event (its key set
/// in the view) shows one popup under the junction.
/// </summary>
[System.Serializable]
public class SubUIInteractOnEatBossJewel : SubUIInteractOnEvent
{
	protected override void OnEventCB(Events.IEvent e)
	{
		CreateSubUI();
	}
}
