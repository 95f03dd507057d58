/*
 * Reports whether any friend has a reward due, as a notification check. HasNotify walks
 * FriendSystem's friend list and asks HasAward for each entry. Any exception, such as a null
 * friend or an empty reward config, is logged and turns into false.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DotaProto;

	
class NotifyFriendAward:IBtnNotifyCheck {
	public NotifyFriendAward() {}
	public bool HasNotify() {
		try {
			List<FriendInfo> list = Singleton<FriendSystem>.instance.listFriendInfo;
			if(list == null || list.Count == 0) return false;
			bool has = false;
			for(int i = 0;i<list.Count;i++) {
				FriendInfo info = list[i];
				if(info == null) {
					throw new Exception("好友信息错误！");
				}
				if(HasAward(info)) {
					has = true;
					break;
				}	
			}
			return has;
			
		}
		catch(Exception ex) {
			Debugger.LogError(ex.Message);
			return false;
		}	
	}
	
	private bool HasAward(FriendInfo info) {
		try {
			List<FriendAwardInfo> awardList = SysConfig.Instance.friendAwardList;
			if(awardList == null || awardList.Count == 0) {
				throw new Exception("好友奖励配置错误");
			}
			bool val = false;
			for(int i = 0;i<awardList.Count-1;i++) {
				// Below mission 15, a reward is due once the current mission reaches a configured
				// level the last reward had not. From 15 on, 50 more runs since the last reward
				// make one due.
				if(info.LastAwardMissionID < 15) {
					if(info.CurrentMissionID >= awardList[i].lev && info.LastAwardMissionID < awardList[i].lev) {
						val = true;
						break;
					}
				}
				else if(info.CurrentRunningTimes - info.LastAwardRunningTimes >= 50) {
					val = true;
					break;
				}
			}
			return val;
			
		}
		catch(Exception ex) {
			Debugger.LogError(ex.Message);
			return false;
		}	
	}
	public int NotifyNum() {
		return 0;
	}
}
