/*
 * Shows or hides a loading overlay through a static reference to the most recently awakened
 * instance; Show and Hide do nothing until one has awoken.
 */
using UnityEngine;

namespace GiftTools
{
	public class UIDownloading : MonoBehaviour
	{
		[SerializeField]
		private GameObject target;

		private static UIDownloading s_instance;

		void Awake()
		{
			s_instance = this;
			target.SetActive(false);
		}

		public static void Show()
		{
			if (s_instance == null)
				return;
			s_instance.target.SetActive(true);
		}

		public static void Hide()
		{
			if (s_instance == null)
				return;
			s_instance.target.SetActive(false);
		}
	}
}
