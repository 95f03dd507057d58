/*
 * Shows a lottery item's icon and intro text once Init stores it; HandOnClick opens the goods
 * intro dialog for that stored item, so Init must run first.
 */
using UnityEngine;

public class GoodIntro : MonoBehaviour {

	public UILabel labelName;
	public UISprite icon;

	// 当前选中的物品信息
	LotteryGoodsInfo info;
	// Use this for initialization
	void Start () {
	}

	void Update () {

	}

    public void Init(LotteryGoodsInfo goodsInfo)
    {
        info = goodsInfo;
        icon.spriteName = info.iconName;
        icon.MakePixelPerfect();

        labelName.text = info.goodIntro;
    }


    public void HandOnClick()
    {
        UIDlgMount.ShowDlg(UIDlgId.GoodsIntroDlg, Params.Factory.Create(info));
    }

}
