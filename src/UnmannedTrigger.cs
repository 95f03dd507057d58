using UnityEngine;

namespace game.main
{
	/// <summary>
	/// Starts an unmanned car: once the runner reaches this trigger's z, the car it belongs to
	/// drives on by itself. Enabling it again (a reused road clip) makes it wait anew.
	/// </summary>
	public class UnmannedTrigger : MonoBehaviour
	{
		public bool IsTriggerActiv { get; private set; }

		void OnEnable()
		{
			IsTriggerActiv = false;
		}

		void Update()
		{
			if (!IsTriggerActiv && SimDriving.Instance && SimDriving.Position.z >= transform.position.z)
			{
				IsTriggerActiv = true;
			}
		}
	}
}
