/*
 * Shows an activity's rules. ShowRule stores the id and activates the object, and Init reads that
 * id to fill the intro, the icon and one line per award tier.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIFestivalRuleDlg : UIDisplayBase {

	[SerializeField]
	UIPanel panel;

	[SerializeField]
	UITexture icon;

	[SerializeField]
	UILabel desc;

	[SerializeField]
	UILabel awardDesc;

	[SerializeField]
	UIScrollView scrollView;

	int mID;

	public void ShowRule(int actID)
	{
		mID = actID;
		gameObject.SetActive(true);
	}

	protected override void Init()
	{
		// The dialog's panel takes the next unused depth, and the scroll view's panel sits one
		// above it.
		panel.depth = UIPanel.nextUnusedDepth;
		scrollView.panel.depth = panel.depth + 1;

		DotaProto.CollectRankInfo info = CollectRank.instance.GetCollectInfo(mID);
		desc.text = info.Intro;
		icon.mainTexture = CollectRank.instance.GetBigIcon(mID);

		List<DotaProto.RankAward> awardList = info.Award;
		if (awardList == null || awardList.Count == 0)
			return;
		string text = string.Empty;
		int upRank = 1;
		foreach (var award in awardList)
		{
			// Each tier runs from the previous UpRank plus one up to this UpRank. For example,
			// UpRanks 1, 3 and 10 give rank 1, ranks 2–3 and ranks 4–10.
			if (upRank == award.UpRank)
			{
				text += string.Format(Localization.Get("CollectRank_Rank"), award.UpRank);
			}
			else
			{
				text += string.Format(Localization.Get("CollectRank_RankRange"), upRank, award.UpRank);
			}
			upRank = award.UpRank + 1;
			text += "  ";

			if (award.Jewel > 0)
				text += string.Format(Localization.Get("CollectRank_Jewel"), award.Jewel);

			if (award.Coin > 0)
			{
				if (award.Jewel > 0)
					text += ",";
				text += string.Format(Localization.Get("CollectRank_Coin"), award.Coin);
			}

			text += award.RealAwardName;
			text += '\n';
		}

		awardDesc.text = text;
	}

	public void handleOnClose()
	{
		Destroy(gameObject);
	}

}
