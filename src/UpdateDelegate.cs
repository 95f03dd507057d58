/*
 * Wraps an Action as an IUpdate, so each Update call runs it, or does nothing when it is null.
 */
using UnityEngine;
using System;

public class UpdateDelegate : IUpdate
{
		Action mDel;
		protected UpdateDelegate(Action del){
				mDel = del;
		}

		public static UpdateDelegate Create(Action del){
				return new UpdateDelegate (del);
		}

		public void Update ()
		{
				if (mDel != null) {
						mDel();
				}
		}
}
