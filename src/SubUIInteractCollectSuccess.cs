/*
 * Creates a new sub-UI each time OnEventCB receives an event.
 */
using UnityEngine;

[System.Serializable]
public class SubUIInteractCollectSuccess : SubUIInteractOnEvent
{
	protected override void OnEventCB(Events.IEvent e)
	{
		CreateSubUI();
	}
}
