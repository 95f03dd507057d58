using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows one purchasable entry; height sets its slot in the store list.
/// </summary>
public class DinDin_ShopItem : MonoBehaviour
{
    protected PurchaseData mParam;

    [SerializeField]
    protected UISprite priceIcon;
    [SerializeField]
    protected UILabel price;

    [SerializeField]
    protected UISprite propIcon;
    [SerializeField]
    protected UILabel oldPrice;

    [SerializeField]
    protected UISprite line;

    [SerializeField]
    protected UILabel propName;

    [SerializeField]
    private UIButton buyBtn;

    public float height = 144;

    private bool buyEnable = true;

    public Action<PurchaseData,List<BaseItem> > OnPurcheseSuccess;

	// Use this for initialization
    void Start()
    {
    }
	
	// Update is called once per frame
    void Update()
    {
	
	}

    public void BuyBtnHander()
    {
        if (mParam == null)
        {
            return;
        }
        // Redraws after the purchase attempt whatever the result, so price and button state follow
        // the new data.
        ShopPurchaseMgr.Instance.BuyProp(mParam.purchaseIndex,(bool result,List<BaseItem> lists)=>
        {
            OnShow();
        },false);
    }

    public void SetParam(Params.Param param)
    {
        mParam = param.Getobject() as PurchaseData;
        OnShow();
    }
    /// <summary>
    /// buyEnable is set inside getPrice, so the collider line must stay after the price is read.
    /// </summary>
    protected virtual void OnShow()
    {
        if (mParam==null)
        {
            return;
        }
        propIcon.spriteName  = mParam.Icon;
        propIcon.MakePixelPerfect();
        price.text =  getPrice();
        // oldPrice always gets the formatted onsale text, which is empty only if onsale formats to
        // empty.
        oldPrice.text = string.Format("{0}", mParam.onsale);
        // The strike line is optional; when assigned it shows only if there is an old price to
        // cross out.
        if ((bool)line)
        {
            line.gameObject.SetActive(oldPrice.text != string.Empty);
        }
        propName.text = mParam.Name;

        buyBtn.GetComponent<BoxCollider>().enabled = buyEnable;
    }

    protected string getPrice()
    {
        string str = Localization.Get("IAP_LAB_HAS");
        // No price means the item is already owned: the label reads as owned, the icon is hidden
        // and buying is disabled.
        if (mParam.price == null)
        {
            priceIcon.enabled = false;
            price.transform.localPosition = Vector3.zero;
            buyEnable = false;
            return str;
        }

        // Money prices hold an IAP id whose price is looked up; other types show the value
        // directly.
        str = mParam.price.priceType != PriceType.Money ? mParam.price.val.ToString(): IAPMgr.instance.getItem(mParam.price.val).price.ToString();

        if (mParam.price.priceType == PriceType.Money)
        {
            str = string.Format(Localization.Get("RMB_Label"), str);
            priceIcon.enabled = false;
            price.transform.localPosition = Vector3.zero;
        }
        else if (mParam.price.priceType == PriceType.Gold)
        {
            priceIcon.spriteName = "CoinIcon";
            // Shifts the text 20 units right to leave room for the coin icon.
            price.transform.localPosition = Vector3.right*20;
        }
        else
        {
            priceIcon.spriteName = "CoinIcon";
            price.transform.localPosition = Vector3.right * 20;
        }

        return str;
    }

    /// <summary>
    /// Redraws each time the item is enabled, so returning to a tab shows current data.
    /// </summary>
    public void OnEnable()
    {
        OnShow();

    }
}
