/*
 * Displays one ranking row. SetParam stores a Param and refreshes at once if the base class has
 * already initialised; otherwise Init refreshes later. This makes the order of SetParam and
 * initialisation irrelevant. Split rows show dots and hide the icon.
 */
using UnityEngine;

public class UIFestivalItem : UIDisplayBase
{
	
	[SerializeField]
	UIWidget heighWidget;

	[SerializeField]
	BackSprites back;

	[SerializeField]
	UILabel rank;

	[SerializeField]
	UILabel name;

	[SerializeField]
	UILabel score;

	[SerializeField]
	UITexture icon;

	Param mParam;

	/// <summary>
	/// The dialog spaces its rows by this widget's height.
	/// </summary>
	public int height { get { return heighWidget.height; } }

	protected override void Init()
	{
		if (mParam != null)
			Refresh();
	}

	public void SetParam(Param p)
	{
		mParam = p;
		if (bInited)
			Refresh();
	}

	void Refresh()
	{
		back.SetState(mParam.isSplit, mParam.uneven, mParam.userID == UserInfo.UserID);
		rank.text = !mParam.isSplit ? mParam.rank.ToString() : "......";
		name.text = !mParam.isSplit ? mParam.name.ToString() : "......";
		score.text = !mParam.isSplit ? mParam.count.ToString() : "......";

		if (mParam.isSplit)
		{
			icon.enabled = false;
		}
		else
		{
			icon.enabled = true;
			icon.mainTexture = mParam.icon;
		}
	}

	[System.Serializable]
	public class BackSprites
	{
		[SerializeField]
		UISprite backUnEven;

		[SerializeField]
		UISprite backEven;

		[SerializeField]
		UISprite backMe;

		public void SetState(bool isSplit, bool uneven, bool self)
		{
			// For a ranked row exactly one background is on: the player's own, else uneven, else
			// even. A split row shows none.
			backMe.enabled = isSplit ? false : self;
			backUnEven.enabled = isSplit || self ? false : uneven;
			backEven.enabled = !isSplit && !self && !uneven;
		}
	}

	public class Param
	{
		public bool isSplit;
		public bool uneven;
		public string userID;
		public int rank;
		public string name;
		public int count;
		public Texture2D icon;
	}
}
