/*
 * Keeps one multicast callback per Prop.Type and fires it for a prop looked up by index in the
 * dictionary passed to SetPropInfo, which must be called before handleOnCB.
 */
using System;
using System.Collections.Generic;

namespace NSPropManager
{
	class EventContainer
	{
		
		private Dictionary<Prop.Type, Action<PropInfo>> mCBDict = new Dictionary<Prop.Type, Action<PropInfo>>();

		private Dictionary<int, PropInfo> dictPropInfo;
		
		public EventContainer()
		{
			
		}
		
		public void SetPropInfo(Dictionary<int, PropInfo> dictPropInfo)
		{
			this.dictPropInfo = dictPropInfo;
		}

		public void RegistEvent(Prop.Type type, Action<PropInfo> cb)
		{
			if(this.mCBDict.ContainsKey(type))
			{
				this.mCBDict[type] += cb;
			}
			else
			{
				this.mCBDict.Add(type, cb);
			}
		}
		
		public void RemoveEvent(Prop.Type type, Action<PropInfo> cb)
		{
			if(this.mCBDict.ContainsKey(type))
			{
				// Removing the last handler leaves the key mapped to null, which is why handleOnCB
				// checks for null before invoking.
				this.mCBDict[type] -= cb;
			}
		}
		
		public void handleOnCB(int propIndex)
		{
			var p = dictPropInfo[propIndex];
			if(this.mCBDict.ContainsKey(p.PropType) && this.mCBDict[p.PropType] != null)
			{
				this.mCBDict[p.PropType](p);
			}
		}
	}
}
