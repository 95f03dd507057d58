/*
 * A serializable helper that shows a price as a currency sprite next to a label, and keeps the
 * last price passed in mPrice.
 */
using UnityEngine;
using ConfigData;

[System.Serializable]
public class UIPrice_sub
{
    [SerializeField] private UISprite sprite;
    [SerializeField] private UILabel lab;

    public BasePrice mPrice { get; protected set; }
	public void setPrice(BasePrice price)
    {
        mPrice = price;
        // A null price blanks both the sprite and the label. PriceType.None clears the sprite but
        // shows the text 0. Any type not matched by a case leaves both widgets as they were.
        if (price == null)
        {
            sprite.spriteName = "";
            lab.text = "";
            return;
        }
        switch (price.priceType)
        {
            case PriceType.None:
                sprite.spriteName = "";
                lab.text = "0";
                break;
            case PriceType.Gold:
                sprite.spriteName = "jinbi";
                lab.text = price.val.ToString();
                break;
            case PriceType.Jewel:
                sprite.spriteName = "lianhua";
                lab.text = price.val.ToString();
                break;
            case PriceType.Money:
                sprite.spriteName = "money";
                // For Money, val is a key for the IAP item, not an amount. The label shows that
                // item's price cast to int, which truncates it, so 6.99 becomes 6.
                ConfigIAP.Item item = IAPMgr.instance.getItem(price.val);
                int itemPrice = (int)item.price;
                lab.text = itemPrice.ToString()+" 元";
                break;
        }
    }
}
