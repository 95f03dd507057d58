/*
 * Fills a rules dialog from the active arena event, showing its intro text and one line of award
 * text per rank band. If no event is active, the dialog destroys itself during Init.
 */
using UnityEngine;
using DotaProto;
using System.Collections.Generic;
public class UIArenaRuleDlg : UIDisplayBase
{
	[SerializeField]UIPanel panel;
	[SerializeField]UITexture icon;
	[SerializeField]UILabel desc;
	[SerializeField]UILabel awardDesc;
	[SerializeField]UIScrollView scrollView;
	
	public void Show()
	{
		gameObject.SetActive (true);
	}
	
	protected override void Init ()
	{
		ArenaInfo arena = Arena.ActiveEvent;
		if(arena == null)
		{
			handleOnClose();
			return ;
		}
		
		// Puts this panel above the panels already in use and the scroll view's panel one above
		// it.
		panel.depth = UIPanel.nextUnusedDepth;
		scrollView.panel.depth = panel.depth + 1;

		desc.text = arena.Intro;

		List<RankAward> awards = arena.Award;
		if(awards == null || awards.Count == 0)
			return ;

		string txt = string.Empty;
		// start is the first rank of the current band, so UpRank values 1 then 3 read as rank 1,
		// then ranks 2 to 3.
		int start = 1;
		foreach(RankAward award in awards)
		{
			if(start == award.UpRank)
				txt += string.Format(Localization.Get("CollectRank_Rank"), award.UpRank);
			else
				txt += string.Format(Localization.Get("CollectRank_RankRange"), start, award.UpRank);			
			txt += "  ";
			start = award.UpRank + 1;

			if(award.Jewel > 0)
				txt += string.Format(Localization.Get("CollectRank_Jewel"), award.Jewel);
			if(award.Coin > 0)
			{
				// A comma appears only when both jewel and coin amounts are shown.
				if(award.Jewel > 0)
					txt += ",";
				txt += string.Format(Localization.Get("CollectRank_Coin"), award.Coin);
			}
			txt += award.RealAwardName;
			txt += '\n';
		}
		awardDesc.text = txt;
	}
	
	public void handleOnClose ()
	{
		Destroy (gameObject);
	}
}
