/*
 * Creates and activates its sub-UI once at Init; Pruge does nothing.
 */
using UnityEngine;

[System.Serializable]
public class SubUIInteractSkill : SubUIInteract
{
	public override void Init()
	{
		CreateSubUI().gameObject.SetActive(true);
	}

	public override void Pruge()
	{
	}
}
