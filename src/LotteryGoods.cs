/*
 * Fills one lottery grid cell: a count label for coins only, the icon, a background chosen by
 * index, and a tag sprite chosen by goods type.
 */
using UnityEngine;

public class LotteryGoods : MonoBehaviour
{
	[HideInInspector]
	public LotteryGoodsInfo goodsInfo;
	public UILabel num;
	public UISprite icon;
	public UISprite Bg;
	public UISprite tip;
	public int index;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void init(LotteryGoodsInfo info, int goodsIndex)
    {
		goodsInfo = info;

        if (info.type == GoodsType.Coin)
        {
            num.text = info.count.ToString();
        }
        else
        {
            num.gameObject.SetActive(false);
        }

        icon.spriteName = info.iconName;
		icon.MakePixelPerfect();

		index = goodsIndex;
		// Indexes 0, 4, 8 keep the existing background; others, such as 5, switch to daojukuang2.
		if (index % 4 != 0)
		{
			Bg.spriteName = "daojukuang2";
			Bg.MakePixelPerfect();
		}

		// Skin and Pet share one tag, Role gets another, and any other type hides the tag.
		if (goodsInfo.type == GoodsType.Skin || goodsInfo.type == GoodsType.Pet)
		{
			tip.spriteName = "zhenpin";
		}
		else if (goodsInfo.type == GoodsType.Role)
		{
			tip.spriteName = "jipin";
		}
		else
		{
			tip.gameObject.SetActive(false);	
		}
    }
}
