/*
 * Registry of UIChangeTransform components keyed by their GameObject name. Entries are added and
 * removed as those components show and hide, so other code can look one up or reset its target by
 * name. A later registration with the same name replaces the earlier one, and Remove deletes by
 * name whichever instance is stored.
 */
using System.Collections.Generic;

public class UIChangeTransSystem : ISubModule, IPurge, IUpdate
{
	static UIChangeTransSystem s_instance = null;
	public static UIChangeTransSystem Instance
	{
		get
		{
			if(s_instance == null)
			{
				s_instance = new UIChangeTransSystem();
			}
			return s_instance;
		}
	}

	Dictionary<string,UIChangeTransform> dict = new Dictionary<string,UIChangeTransform>();
	
	void ISubModule.Init()
	{

	}

	void ISubModule.Start ()
	{
	}

	void IUpdate.Update()
	{
		
	}

	void IPurge.PrePurge()
	{

	}

	void IPurge.Purge()
	{

	}

	public void Regist(UIChangeTransform t)
	{
		dict[t.name] = t;
	}

	public void Remove(UIChangeTransform t)
	{
		dict.Remove(t.name);
	}

	public UIChangeTransform Get(string name)
	{
		UIChangeTransform t = null;
		if(!dict.TryGetValue(name,out t))
		{
			return null;
		}
		return t;
	}

	public void ResetTrans(UIChangeTransform t)
	{
		t.Reset();
	}

	public void ResetTrans(string key)
	{
		UIChangeTransform t = null;
		if (!dict.TryGetValue(key, out t))
		{
			return;
		}
		t.Reset();
	}
}
