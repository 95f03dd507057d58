/*
 * A MonoBehaviour that forwards Unity's per-frame Update and its OnDestroy to the actions passed
 * to Init; before Init, or when an action is null, that callback does nothing.
 */
using UnityEngine;
using System;

public class UpdateDriver : MonoBehaviour
{
		private Action _OnUpdate;
		private Action _OnDestroy;

		public UpdateDriver ()
		{
		}

		public void Init (Action delUpdate, Action delDestroy)
		{
				_OnUpdate = delUpdate;
				_OnDestroy = delDestroy;
		}


		// Update is called once per frame
		void Update ()
		{
				if (_OnUpdate != null) {
						_OnUpdate ();
				}

		}

		void OnDestroy ()
		{
				if (_OnDestroy != null) {
						_OnDestroy ();
				}
		}


}
