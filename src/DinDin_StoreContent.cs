/*
 * Scrollable list that creates one row per shop item of a ShopType and stacks the rows top-down in
 * a scroll view. SetParam records the type and builds the rows, cloning the prop or the shop row
 * prefab and giving each its PurchaseData. ResetPos then lays the rows out and works out how far
 * the list can scroll. The up and down handlers spring the view 30 units, clamped between 0 and
 * that limit.
 */
using System.Collections.Generic;
using UnityEngine;

public class DinDin_StoreContent : MonoBehaviour
{
    [SerializeField]
    private DinDin_StorePropContent propPrefab;
    [SerializeField]
    private DinDin_StoreShopContent shopPrefab;

    [SerializeField]
    private UIScrollView scrollView;

    private List<Transform> listItem;

    private ShopType mShopType;

    /// <summary>
    /// Render depth of the scroll view's panel, read and written directly.
    /// </summary>
    public int Depth
    {
        get
        {
            return scrollView.panel.depth;
        }
        set
        {
            scrollView.panel.depth = value;
        }
    }
	// Use this for initialization
    void Start()
    {
	
	}
	
	// Update is called once per frame
    void Update()
    {
	
	}

    public void SetParam(ShopType type)
    {
        Debugger.Log(type);
        mShopType = type;
        OnShow();
    }

    /// <summary>
    /// New rows are appended to listItem and earlier rows are kept. Types other than Shop_Before
    /// and Shop_Store create no rows but still run the layout.
    /// </summary>
    private void OnShow()
    {
        if (listItem==null)
        {
            listItem = new List<Transform>();
        }
        //将预设实例化，添加到scrollview中
        List<ShopItem> items = ShopPurchaseMgr.Instance.getShopItms(mShopType);
        Debugger.Log(items.Count +", "+ mShopType);
        foreach (var item in items)
        {
            //开始实例化
            if (mShopType == ShopType.Shop_Before)
            {
                DinDin_StorePropContent instance = CommonFunctions.CreateGO(propPrefab);
                CommonFunctions.ResetTransform(instance.transform, scrollView.transform);
                listItem.Add(instance.transform);

                instance.SetParam(Params.Factory.Create(ShopPurchaseMgr.Instance.getPurchData(item.purchaseId)));
            }
            else if (mShopType == ShopType.Shop_Store)
            {
                DinDin_StoreShopContent instance = CommonFunctions.CreateGO(shopPrefab);
                CommonFunctions.ResetTransform(instance.transform, scrollView.transform);
                listItem.Add(instance.transform);
                instance.SetParam(Params.Factory.Create(ShopPurchaseMgr.Instance.getPurchData(item.purchaseId)));
            }

            

        }

        ResetPos();
        // The row templates are hidden only after all rows have been cloned from them.
        propPrefab.gameObject.SetActive(false);
        shopPrefab.gameObject.SetActive(false);
    }

    public void ResetPos()
    {
        ContentHeight = 0;
        UIPanel panel = scrollView.GetComponent<UIPanel>();
        panel.clipOffset = Vector2.zero;
        float temp = 20;
        // yPos starts at the top edge of the clip region: half the view height above its centre.
        float yPos =  panel.GetViewSize().y/2 + panel.finalClipRegion.y;
        foreach (var transform in listItem)
        {
            // Each row is centred half its height below the cursor, which then moves past its
            // other half plus a 20-unit gap. With a top of 300 and 144-high rows, the first row
            // sits at 228 and the next starts at 136.
            yPos-=transform.GetComponent<DinDin_ShopItem>().height/2;
            transform.localPosition = Vector3.up * yPos;

            yPos -= transform.GetComponent<DinDin_ShopItem>().height / 2 + temp;
            ContentHeight += transform.GetComponent<DinDin_ShopItem>().height + temp;
        }

        scrollView.transform.localPosition = Vector3.zero;
        // Sum of rows and gaps, minus one trailing gap and the view height, gives the farthest the
        // view can move up. Three 144 rows in a 400 view give 3*164 - 20 - 400 = 72.
        ContentHeight -= temp + panel.GetViewSize().y;
    }
    private float ContentHeight;

    public void UpBtnHander()
    {
        // Each press moves 30 up, capped at ContentHeight; SpringPanel animates there with
        // strength 10.
        Vector3 dest = scrollView.transform.localPosition + Vector3.up*30;
        if (dest.y >= ContentHeight)
        {
            dest.y = ContentHeight;
        }
        SpringPanel.Begin(scrollView.gameObject, dest, 10);
    }

    public void DownBtnHander()
    {
        Vector3 dest = scrollView.transform.localPosition + Vector3.down*30;
        // Stops at 0, the top of the list as ResetPos laid it out.
        if (dest.y <= 0)
        {
            dest.y = 0;
        }
        SpringPanel.Begin(scrollView.gameObject, dest, 10);
    }
}
