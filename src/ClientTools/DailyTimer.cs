using System;

namespace ClientTools
{
	/// <summary>
	/// Raises OnAcrossDay when the date of this machine's clock changes while the game runs.
	/// </summary>
	public class DailyTimer : IUpdate
	{
		static DailyTimer s_instance;

		public static DailyTimer Instance
		{
			get
			{
				if (s_instance == null)
				{
					s_instance = new DailyTimer();
					UpdateMgr.Regist(s_instance);
				}
				return s_instance;
			}
		}

		public event Action OnAcrossDay;

		DateTime day = DateTime.Now.Date;

		public void Update()
		{
			DateTime today = DateTime.Now.Date;
			if (today != day)
			{
				day = today;
				if (OnAcrossDay != null)
				{
					OnAcrossDay();
				}
			}
		}
	}
}
