/*
 * Displays one gift's name and one-click-buy flag from a Hashtable; SetParam stores the data and
 * redraws at once only while shown, otherwise OnShow draws it when the panel appears.
 */
using UnityEngine;
using System.Collections;

namespace GiftTools
{
	public class UIGiftPrefab : UIDisplayBase 
	{
		[SerializeField]
		private UILabel name;

		[Header("是否一键购买")]
		[SerializeField]
		private UIToggle isBuy;

		private Hashtable mGift;

		protected override void OnShow ()
		{
			if (mGift != null) {
				Refresh ();
			}
		}

		public void SetParam (Hashtable gift)
		{
			mGift = gift;
			if (isShowing) {
				Refresh ();
			}
		}

		void Refresh ()
		{
			// The casts expect the name entry to be a string and the btnType entry a bool.
			name.text = (string)mGift [Tags.Gift.name];
			isBuy.value = (bool)mGift [Tags.Gift.btnType];
		}
	}
}
