using UnityEngine;

/// <summary>
/// The goods intro dialog (UIDlgId.GoodsIntroDlg): shows the lottery item that GoodIntro.HandOnClick
/// opened it with.
/// </summary>
public class GoodsIntroDlg : UIDisplayBase
{
	[SerializeField]
	private UISprite icon;

	[SerializeField]
	private UILabel labelName;

	[SerializeField]
	private UILabel intro;

	protected override void OnShow()
	{
		LotteryGoodsInfo info = GetComponent<UINewDlg>().mParam.Getobject() as LotteryGoodsInfo;
		icon.spriteName = info.iconName;
		labelName.text = info.goodIntro;
		intro.text = info.introStr;
	}
}
