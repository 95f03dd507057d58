/*
 * Runs a serialized EventDelegate list when the Unity lifecycle message chosen in the inspector
 * arrives. OnShow and OnHide fire only after Start has run, so the first OnEnable, which Unity
 * sends before Start, does not count as a show.
 */
using System.Collections.Generic;
using UnityEngine;

public class LifeTimeMessageTrigger : MonoBehaviour
{
	[SerializeField]
	private LifeTimeMessage message;

	[SerializeField]
	private List<EventDelegate> onMessageTrigger;

	private bool started = false;
	private void Awake()
	{
		TryTrigger(LifeTimeMessage.Awake);
	}

	private void OnEnable()
	{
		TryTrigger(LifeTimeMessage.OnEnable);
		if(started)	TryTrigger(LifeTimeMessage.OnShow);
	}

	void Start()
	{
		started = true;
		TryTrigger(LifeTimeMessage.Start);

	}

	void OnDisable()
	{
		TryTrigger(LifeTimeMessage.OnDisable);
		if (started) TryTrigger(LifeTimeMessage.OnHide);
	}

	void OnDestroy()
	{
		TryTrigger(LifeTimeMessage.OnDestroy);
	}

	private void TryTrigger(LifeTimeMessage msg)
	{
		if (message == msg)
		{
			EventDelegate.Execute(onMessageTrigger);
		}
	}

}
