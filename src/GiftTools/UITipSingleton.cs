/*
 * Shows a text message through the static instance of the most recently awakened UITipSingleton;
 * ShowText is ignored until one has awoken, and nothing in this class hides the message again.
 */
using UnityEngine;

namespace GiftTools
{
	/// <summary>
	/// 不要在父物体上禁用
	/// </summary>
	public class UITipSingleton : MonoBehaviour 
	{
		[SerializeField]
		private UILabel msg;

		[SerializeField]
		private GameObject target;

		private static UITipSingleton s_instance;

		void Awake ()
		{
			s_instance = this;
			target.SetActive (false);
		}

		public static void ShowText (string msg)
		{
			if (s_instance == null)
				return;

			s_instance.target.SetActive (true);
			s_instance.msg.text = msg;
		}
	}
}
