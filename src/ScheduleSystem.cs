/*
 * Runs one-shot callbacks after a delay. ScheduleObject counts each entry's remaining time down by
 * the delta passed to Update, then calls and removes the entry once that reaches zero or below.
 * GlobalSchedule wraps one ScheduleObject, exposes a lazily built Instance and feeds it
 * RealTime.deltaTime from its IUpdate hook.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ScheduleObject
{
	List<Elem> scheduleList = new List<Elem>();
	
	protected ScheduleObject() {}
	
	public static ScheduleObject Create()
	{
		return new ScheduleObject();
	}
	
	public void AddSchedule(float time, Action del )
	{
		Elem elem = new Elem();
		elem.mTime = time;
		elem.mDel = del;
		// A time of zero or less fires on the next Update whatever its delta.
		elem.leftTime = time;
		scheduleList.Add(elem);
	}
	
	class Elem
	{
		public float mTime;
		public Action mDel;
		public float leftTime;
	}
	
	public void Update(float deltaTime)
	{
		int len = scheduleList.Count;
		for(int i = 0; i < len;)
		{
			var elem = scheduleList[i];
			elem.leftTime -= deltaTime;
			if(elem.leftTime <= 0)
			{
				// Removing before the call lets a callback add or clear schedules; schedules added
				// here wait for the next Update before they tick.
				scheduleList.RemoveAt(i);
				elem.mDel();
				// len - 1 accounts for the removed entry; taking the smaller with Count ends the
				// loop early when a callback cleared the list.
				len = Math.Min(len - 1, scheduleList.Count);
				continue;
			}
			i++;
		}
	}

	public void Clear()
	{
		scheduleList.Clear();
	}
}

public class GlobalSchedule : ISubModule , IPurge , IUpdate
{
	private static GlobalSchedule s_instance;
	ScheduleObject mSch = ScheduleObject.Create();

	public GlobalSchedule() {}

	void ISubModule.Init()
	{
		
	}

	void ISubModule.Start()
	{
		
	}

	public static GlobalSchedule Instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = new GlobalSchedule();
			}
			return s_instance;
		}
	}

	public void AddSchedule(float time, Action del)
	{
		mSch.AddSchedule(time,del);
	}

	void IUpdate.Update()
	{
		mSch.Update(RealTime.deltaTime);
	}

	public void Clear()
	{
		mSch.Clear();
	}

	void IPurge.PrePurge()
	{
		
	}

	void IPurge.Purge()
	{
		
	}
}
