/*
 * Counts live RoleSoundTrigger components and disables role sounds while any exist, re-enabling
 * them when the last one is destroyed.
 */
using UnityEngine;

public class RoleSoundTrigger : MonoBehaviour
{
	void Awake()
	{
		counter.count++;
	}

	void OnDestroy()
	{
		counter.count--;
		if (counter.count == 0)
		{
			SoundMgr.Instance.SetPlayRoleSoundEnable(true);
		}
	}

	static RoleSoundTriggerObject __counter;

	static RoleSoundTriggerObject counter
	{
		get
		{
			// Created on first access; a purge resets it, so the next Awake disables sounds again.
			if (__counter == null)
			{
				__counter = new RoleSoundTriggerObject();
				SoundMgr.Instance.SetPlayRoleSoundEnable(false);
				PurgeMgr.Regist(PurgeDelegate.Create(() =>
				{
					__counter = null;
				}));
			}
			return __counter;
		}
	}
}

class RoleSoundTriggerObject
{
	public int count = 0;
}
