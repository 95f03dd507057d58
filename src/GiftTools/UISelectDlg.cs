/*
 * Yes/no dialog reached through a static instance: ShowDlg sets the text, stores the callback and
 * shows the dialog, and the OK and cancel handlers hide it and pass true or false to that
 * callback. A second ShowDlg before an answer replaces the stored callback.
 */
using UnityEngine;

namespace GiftTools
{
	public class UISelectDlg : MonoBehaviour
	{
		[SerializeField]
		private UILabel lab;

		[SerializeField]
		private GameObject target;

		private System.Action<bool> mOnSelect;

		private static UISelectDlg s_instance;

		void Awake()
		{
			s_instance = this;
			target.SetActive(false);
		}

		public static void ShowDlg(string txt, System.Action<bool> OnSelect)
		{
			if (s_instance == null)
				return;

			s_instance.lab.text = txt;
			s_instance.mOnSelect = OnSelect;
			s_instance.target.SetActive(true);
		}

		public void handleOnOk()
		{
			// Hidden before the callback runs, so a callback that calls ShowDlg again leaves the
			// new dialog visible.
			s_instance.target.SetActive(false);
			if (s_instance.mOnSelect != null)        
				s_instance.mOnSelect(true);    
		}

		public void handleOnCancle()
		{
			s_instance.target.SetActive(false);
			if (s_instance.mOnSelect != null)
				s_instance.mOnSelect(false);
		}
	}
}
