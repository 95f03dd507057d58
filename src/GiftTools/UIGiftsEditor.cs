/*
 * Lists the gifts of the "Default" group from GiftEditor as rows of UIGiftPrefab stacked downward.
 * Refresh moves the current rows into a cache, reuses cached rows for the new gifts, destroys any
 * rows left unused, then lays the rows out 100 units apart.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace GiftTools
{
	public class UIGiftsEditor : UIDisplayBase 
	{
		[SerializeField]
		private UIGiftPrefab giftPrefab;

		private List<UIGiftPrefab> listItems;
		private List<UIGiftPrefab> cache;
		private Hashtable mGifts;

		void Awake ()
		{
			// The template stays hidden so only its copies show.
			giftPrefab.gameObject.SetActive (false);
		}
	
		protected override void OnShow ()
		{
			mGifts = GiftEditor.Instance.GetGifts ("Default");
			Refresh ();
		}

		protected override void OnHide ()
		{}

		private void Refresh ()
		{
			if (listItems != null && listItems.Count > 0) {
				// The previous rows become the pool CreateItem takes from.
				cache = listItems;
			}

			listItems = new List<UIGiftPrefab> ();
			foreach (var item in mGifts.Keys) {
				listItems.Add (CreateItem ((Hashtable)mGifts [item]));
			}

			// Runs after every item is created, so only rows that were not reused are destroyed.
			ClearCache ();
			Repose ();
		}

		private void ClearCache ()
		{
			if (cache == null || cache.Count == 0)
				return;

			for (int i = 0; i < cache.Count; ++i) {
				Destroy (cache[i].gameObject);
			}
			cache.Clear ();
		}

		private UIGiftPrefab CreateItem (Hashtable gift)
		{
			UIGiftPrefab item = null;
			if (cache != null && cache.Count > 0) {
				// Takes the last cached row so RemoveAt shifts nothing.
				item = cache[cache.Count - 1];
				cache.RemoveAt (cache.Count - 1);
			} else {
				item = giftPrefab.CreateGO<UIGiftPrefab> ();
				item.transform.ResetTransform (transform);
			}
			item.SetParam (gift);
			item.gameObject.SetActive (true);
			return item;
		}

		private void Repose ()
		{
			int interval = 0;
			for (int i = 0; i < listItems.Count; ++i) {
				// Row i sits at y = -100 * i, for example the third row at -200.
				listItems[i].transform.localPosition = Vector3.up * interval;
				interval -= 100;
			}
		}
	}
}
