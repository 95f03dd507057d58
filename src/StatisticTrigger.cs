/*
 * Keeps a lazily created shared list of IStatistic listeners, each added at most once, and
 * forwards every Trigger call to them in registration order. Purge clears the shared reference, so
 * the next Instance read creates a new, empty one.
 */
using System;
using System.Collections.Generic;

public class StatisticTrigger : ISubModule, IPurge, IUpdate
{
		private static StatisticTrigger s_instance = null;
		public static StatisticTrigger Instance
		{
				get
				{
						if (s_instance == null) {
								s_instance = new StatisticTrigger ();
						}
						return s_instance;
				}
		}


		List<IStatistic> list =new List<IStatistic>();


		public void Init ()
		{
		}

		public void Start ()
		{
		}

		public void Update ()
		{
		}

		public void Purge ()
		{
				s_instance = null;
		}

		public void PrePurge ()
		{
		}

		public void Regist (IStatistic i)
		{
				if (!list.Contains (i)) {
						list.Add (i);
				}
		}

		public void Remove (IStatistic i)
		{
				list.Remove (i);
		}

		public void Trigger (StatisticType type)
		{
				// Listeners must not call Regist or Remove from OnTrigger, because changing a List
				// during foreach throws.
				foreach (var i in list) {
						i.OnTrigger (type);
				}
		}

		public void Trigger (StatisticType type, int val)
		{
				foreach (var i in list) {
						i.OnTrigger (type, val);
				}
		}

		public void Trigger (StatisticType type, int itemID, int val)
		{
				foreach (var i in list) {
						i.OnTrigger (type, itemID,val);
				}
		}
}
