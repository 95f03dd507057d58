/*
 * Base store row that draws one PurchaseData: icon, name, asked price with its currency icon, a
 * crossed-out old price and, during a store sale, the time left. SetParam stores the data and
 * calls the virtual OnShow, which subclasses extend. OnShow also runs on enable and after each
 * purchase attempt. LateUpdate refreshes the sale countdown every frame once data is set. getPrice
 * builds the price text and also places the icon and label, and it clears buyEnable when no price
 * is available.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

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

    /// <summary>
    /// Shows the time left of the row's store sale while it runs; it may be left unset.
    /// </summary>
    [SerializeField]
    protected UILabel saleTime;

    /// <summary>
    /// Row height that DinDin_StoreContent.ResetPos uses to stack rows; 144 unless set in the
    /// inspector.
    /// </summary>
    public float height = 144;

    /// <summary>
    /// Once getPrice finds no asked price this becomes false, and nothing here sets it back to
    /// true.
    /// </summary>
    private bool buyEnable = true;

    public Action<PurchaseData,List<BaseItem> > OnPurcheseSuccess;

	// Use this for initialization
    void Start()
    {
    }
	
	// LateUpdate is called once per frame (the subclasses' own Update hides an Update here)
    void LateUpdate()
    {
        if (mParam != null)
        {
            ShowSaleTime();
        }
	}

    public void BuyBtnHander()
    {
        if (mParam == null)
        {
            return;
        }
        // The result is ignored; the row redraws either way, so the price and sale state match the
        // outcome.
        ShopPurchaseMgr.Instance.BuyProp(mParam.purchaseIndex,(bool result,List<BaseItem> lists)=>
        {
            OnShow();
        },false);
    }

    public void SetParam(Params.Param param)
    {
        // A parameter whose object is not a PurchaseData leaves mParam null, and OnShow then draws
        // nothing.
        mParam = param.Getobject() as PurchaseData;
        OnShow();
    }
    protected virtual void OnShow()
    {
        if (mParam==null)
        {
            return;
        }
        propIcon.spriteName  = mParam.Icon;
        propIcon.MakePixelPerfect();
        price.text =  getPrice();
        // The old price is crossed out while the row sells below it: not once a store sale it has
        // is over or used up, when the old price is the one asked.
        oldPrice.text = ShopPurchaseMgr.Instance.GetPrice(mParam) == mParam.price ? string.Format("{0}", mParam.onsale) : string.Empty;
        // The cast uses Unity's object check, so an unset or destroyed strike-through sprite is
        // skipped.
        if ((bool)line)
        {
            line.gameObject.SetActive(oldPrice.text != string.Empty);
        }
        propName.text = mParam.Name;

        // getPrice already ran in this OnShow and may have cleared buyEnable, so the collider
        // follows the current price.
        buyBtn.GetComponent<BoxCollider>().enabled = buyEnable;
        ShowSaleTime();
    }

    void ShowSaleTime()
    {
        if (!saleTime)
        {
            return;
        }
        // Reads mParam without a null check, so both callers make sure it is set first.
        bool onSale = StoreSaleSystem.Instance.IsValidOnSale(mParam.purchaseIndex);
        saleTime.gameObject.SetActive(onSale);
        if (onSale)
        {
            TimeSpan left = StoreSaleSystem.Instance.LeftTime(mParam.purchaseIndex);
            // Days, hours and minutes are passed in that order: 1 day, 2 h and 30 min left passes
            // 1, 2, 30.
            saleTime.text = string.Format(Localization.Get("Store_SaleLeft"), left.Days, left.Hours, left.Minutes);
        }
    }

    protected string getPrice()
    {
        string str = Localization.Get("IAP_LAB_HAS");
        BasePrice asked = ShopPurchaseMgr.Instance.GetPrice(mParam);
        // With no asked price, the label shows the IAP_LAB_HAS text, centred, with the icon hidden
        // and buying disabled.
        if (asked == null)
        {
            priceIcon.enabled = false;
            price.transform.localPosition = Vector3.zero;
            buyEnable = false;
            return str;
        }

        // For Money, val is the key given to IAPMgr.getItem and that item's price is shown; for
        // other types val is the amount itself.
        str = asked.priceType != PriceType.Money ? asked.val.ToString(): IAPMgr.instance.getItem(asked.val).price.ToString();

        // Money uses the RMB_Label format with no icon and a centred label. Gold and every other
        // type show CoinIcon, with the label moved 20 units right.
        if (asked.priceType == PriceType.Money)
        {
            str = string.Format(Localization.Get("RMB_Label"), str);
            priceIcon.enabled = false;
            price.transform.localPosition = Vector3.zero;
        }
        else if (asked.priceType == PriceType.Gold)
        {
            priceIcon.spriteName = "CoinIcon";
            price.transform.localPosition = Vector3.right*20;
        }
        else
        {
            priceIcon.spriteName = "CoinIcon";
            price.transform.localPosition = Vector3.right * 20;
        }

        return str;
    }

    public void OnEnable()
    {
        OnShow();

    }
}
