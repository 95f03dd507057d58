/*
 * Tracks a daily sign-in streak and gives out the matching award. Init builds one ServerNow that
 * LastTimeRecord reads, and the streak and availability helpers both read that record. Start must
 * then load the award config before AwardList, GetParams or getAward is used. The last sign-in
 * time and the streak count persist through PlayerData. Until CheckSign's server check succeeds,
 * ServerNow holds DateTime.MinValue, which makes every state SameDay, so nothing can be claimed.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using NSDailySignInSystem;


/// <summary>
/// Holds the award list and the streak to display, and is built only through Create.
/// </summary>
public class DailySignInParam
{
	protected DailySignInParam()
	{}

	public List<ConfigAward.Item> awardDict{get;protected set;}
	public int continueDay{get; protected set;}

	public static DailySignInParam Create(List<ConfigAward.Item> list, int days)
	{
		DailySignInParam data = new DailySignInParam();
		data.awardDict = list;
		data.continueDay = days;
		return data;
	}



}

public class DailySignInSystem : ISubModule , IPurge ,IUpdate
{
	private NSDailySignInSystem.ConsecutiveDays consecutiveDay;
	private NSDailySignInSystem.LastTimeRecord lastRecord;
	private NSDailySignInSystem.CanSignIn canSignIn;
	private NSDailySignInSystem.AwardContainer awardContainer;
	private NSDailySignInSystem.ServerNow serverTime;
	
	protected DailySignInSystem()
	{
	}

	public bool connectSuccess{get;protected set;}

	private static DailySignInSystem _instance = null;
	
	public static DailySignInSystem Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = new DailySignInSystem();
			}
			
			return _instance;
		}
	}

	/// <summary>
	/// Carries true only when the server check succeeded and a sign-in is due. False covers both a
	/// failed check and a day already used.
	/// </summary>
	public System.Action<bool> OnNotifySignIn;

	public void Init()
	{
		serverTime = new ServerNow();
		lastRecord = LastTimeRecord.Create(serverTime);
		consecutiveDay = ConsecutiveDays.Create(lastRecord);
		canSignIn = CanSignIn.Create(lastRecord);
		awardContainer = AwardContainer.Create();
	}
	public void Update()
	{

	}

	public void Purge()
	{
		_instance = null;
	}

	public void Start()
	{
		awardContainer.Reset();
	}

	public List<ConfigAward.Item> AwardList()
	{
		return awardContainer.list;
	}

	public int GetContinueDays()
	{
		return consecutiveDay.days;
	}

	public List<BaseItem> getAward()
	{
		// No award is given before CheckSign has succeeded.
		if(!connectSuccess)
		{
			return null;
		}
		State state = lastRecord.CalcuSignInState();
		if(state == State.SameDay)
		{
			return null;
		}

		// A broken streak restarts at day 1, otherwise it grows by one. Example: a streak of 3,
		// last signed yesterday, gives day 4 and award index 3.
		int days = state == State.DeContinueDay ? 1 : consecutiveDay.days + 1;

		ConfigAward.Item config = awardContainer.getAward(days - 1);

		BaseItem item = config.item;
		// A role award whose avatar is already purchased is swapped for the config's reserve item.
		if( ItemTypeTools.isRoleData(item.type)
		   && RoleManager.Instance.IsAvatarPurchased( RoleManager.Instance.GetAvatarUidByIndex(item.id)) )
		{
			item = config.reserve;
		}

		List<BaseItem> award = CommonFunctions.DispatchAward(item);
				
		// The streak is saved and then the server time is recorded. This makes the state SameDay,
		// so a second call on the same day returns null.
		consecutiveDay.handleOnSignIn( days );
		lastRecord.RecordSignIn();





		return award;
	}

	public DailySignInParam GetParams()
	{
		State state = lastRecord.CalcuSignInState();
		int days = consecutiveDay.days;
		if(state == State.DeContinueDay)
		{
			// A broken streak is shown as 0 days, but the stored count is only replaced at the
			// next sign-in.
			days = 0;
		}
		return DailySignInParam.Create(awardContainer.list, days);
	}

	public bool CanSign()
	{
		return canSignIn.canSignIn;
	}

	public void CheckSign()
	{
		// If the device clock says today is already used, the server is skipped: connectSuccess is
		// set and listeners get false.
		if(!canSignIn.unsafeCheck)
		{
			connectSuccess = true;
			CommonFunctions.CallAction(OnNotifySignIn,false);
			return;
		}
		connectSuccess = false;
		// isChecking stops a second call from starting another coroutine while one is still
		// pending.
		if(isChecking)
		{
			return;
		}
		isChecking = true;
		SceneControl.Instance.StartCoroutine( CheckCanSign() );
	}
	bool isChecking = false;
	IEnumerator CheckCanSign()
	{
		ServerTimeSystem.ServerTimeCheck check = new ServerTimeSystem.ServerTimeCheck();
		yield return SceneControl.Instance.StartCoroutine( ServerTimeSystem.Instance.CheckServerTime(check));


		isChecking = false;
		if( !check.Received )
		{
			CommonFunctions.CallAction(OnNotifySignIn,false);
		}else
		{
			connectSuccess = true;
			// Setting the shared ServerNow to the device clock lets CalcuSignInState compute a
			// real state instead of returning SameDay.
			serverTime.Time = DateTime.Now;
			CommonFunctions.CallAction(OnNotifySignIn,canSignIn.canSignIn);
		}
	}

public void PrePurge(){}
}

namespace NSDailySignInSystem
{
	class ConsecutiveDays
	{
		protected ConsecutiveDays()
		{}
		
		private static readonly string Key_Days = "LogOnDays";
		public int days
		{
			get
			{
				return PlayerData.GetInt(Key_Days,0);
			}
			set
			{
				// PlayerData is written only when the value changes.
				int old = PlayerData.GetInt(Key_Days,0);
				if(value != old)
				{
					PlayerData.SetInt(Key_Days,value);
				}
			}
		}
		
		
		private LastTimeRecord lastRecord;
		
		public void handleOnSignIn(int days)
		{
			this.days = days;
		}
		
		public static ConsecutiveDays Create(LastTimeRecord lastRecord)
		{
			int days = PlayerData.GetInt(Key_Days,0);
			ConsecutiveDays cds = new ConsecutiveDays();
			cds.lastRecord = lastRecord;
			// When Init runs this, ServerNow still holds MinValue, so the state is SameDay and the
			// stored count is kept. A broken streak is handled later, in getAward and GetParams.
			cds.days = lastRecord.CalcuSignInState() != State.DeContinueDay ? days : 0;
			return cds;
		}
	}
	
	class LastTimeRecord
	{
		public LastTimeRecord()
		{}
		
		
		private static readonly string Key_LastTime = "logOnLastTime";
		
		private DateTime __time;
		
		private ServerNow sDate;
		public DateTime lastTime
		{
			get
			{
				return __time;
			}
			set
			{
				if(__time != value)
				{
					__time = value;
					// The time is saved with ToString in the current culture, which is why Create
					// tries that culture before the invariant one.
					PlayerData.SetString(Key_LastTime,__time.ToString());
				}
			}
		}
		
		public static LastTimeRecord Create(ServerNow now)
		{
			string time = PlayerData.GetString(Key_LastTime,string.Empty);
			LastTimeRecord record = new LastTimeRecord();
			DateTime parsed = DateTime.MinValue;
			// Empty or unreadable text leaves MinValue. calcu then finds neither the same day nor
			// the next day, so the first sign-in counts as a broken streak and starts at day 1.
			if(!string.IsNullOrEmpty(time) && !DateTime.TryParse(time, out parsed))
			{
				DateTime.TryParse(time, CultureInfo.InvariantCulture, DateTimeStyles.None, out parsed);
			}
			record.__time = parsed;
			record.sDate = now;
			return record;
		}
		
		public State CalcuSignInState()
		{
			// Before the server check the time is MinValue, which is treated as already signed so
			// nothing is awarded.
			if(sDate.Time == DateTime.MinValue)
			{
				return State.SameDay;
			}
			return calcu(sDate.Time);
		}
		
		public State UnsafeCalcuSignState()
		{
			return calcu(DateTime.Now);
		}
		
		/// <summary>
		/// Only calendar dates count. Example: a last sign-in on the 10th at 23:50 and now the 11th
		/// at 00:10 gives NextDay. The 12th, or any date before the 10th, gives DeContinueDay.
		/// </summary>
		private State calcu(DateTime time)
		{
			var state = State.SameDay;
			if(lastTime.Date == time.Date)
			{
				
			}else
			{
				DateTime yesterday = lastTime;
				yesterday = yesterday.AddDays(1);
				state = time.Date == yesterday.Date ? State.NextDay : State.DeContinueDay;
			}
			return state;
		}
		
		public void RecordSignIn()
		{
			lastTime = sDate.Time;
		}
	}
	
	class ServerNow
	{
		public DateTime Time = DateTime.MinValue;
		public ServerNow()
		{}
	}
	
	
	class CanSignIn
	{
		private LastTimeRecord lastTime;
		public CanSignIn()
		{}
		
		public bool canSignIn
		{
			get
			{
				return !(lastTime.CalcuSignInState() == State.SameDay);
			}
		}
		
		public bool unsafeCheck
		{
			get
			{
				return !(lastTime.UnsafeCalcuSignState() == State.SameDay);
			}
		}
		
		public static CanSignIn Create(LastTimeRecord lastRecord)
		{
			CanSignIn can = new CanSignIn();
			can.lastTime = lastRecord;
			return can;
		}
	}
	
	class AwardContainer
	{
		private ConsecutiveDays consecutiveDay;
		private CanSignIn hasSignIn;
		private ConfigAward config;
		protected AwardContainer()
		{}
		
		public List<ConfigAward.Item> list
		{
			get
			{
				return config.list;
			}
		}
		
		public static AwardContainer Create()
		{
			return new AwardContainer();
		}
		
		public void Reset()
		{
			config = Global.Instance.configList.LogonAward;
		}
		/// <summary>
		/// Indices past the end reuse the last entry, so with 7 entries day 10 (index 9) gets entry
		/// 6. The list must not be empty.
		/// </summary>
		public ConfigAward.Item getAward(int days)
		{
			if(days < config.list.Count)
			{
				return config.list[days];
			}
			return config.list[config.list.Count - 1];
		}
	}
}
