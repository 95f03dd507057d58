/*
 * Builds a scrolling store page from shop data. Refresh asks ShopPurchaseMgr for the items of the
 * chosen shop type and groups them by sub type, with on-sale entries first. It then adds one
 * cloned header plus one created item per purchase to itemList. ResetPos stacks the entries
 * downward, and the view is shifted to line them up with the clip region. Init hides the template
 * headers and styles, and SetParam only refreshes once the page is initialised, so parameters set
 * before or after init both lead to one Refresh.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using smallGame.Billing;

public class UIStoreContent : UIDisplayBase,IRePos
{
    [SerializeField]
    private UIStoreSubType[] splits;

    [SerializeField]
    private UIStoreItemStyle[] styles;

    [SerializeField]
    private Transform junct;

    [SerializeField]
    private int space = 10;

    [SerializeField]
    private UIScrollView scrollView;

    private ShopType mShopType;
    private ShopItem.SubType mSubType;

    private List<UIStoreItemHeigh> itemList = new List<UIStoreItemHeigh>();
    private int totalHeight = 0;

    /// <summary>
    /// 根据位置关系，重排，一定要分清楚三个坐标系(localPosition,panel坐标系, scrollview.transform坐标系)的关系
    /// </summary>
    /// <param name="item"></param>
    void IRePos.RePos(UIStoreItem item)
    {
        // Relayout first so positions and totalHeight are current. The item's top and bottom are
        // moved into the scroll view parent's space by adding the scroll view offset, then
        // compared with plus or minus half the view height. E.g. with view height 400 and top at
        // 250, offset = 200 - 250 = -50, moving content down 50; with bottom at -260, offset = 60,
        // moving it up. In the last case, totalHeight 500 and sPos.y 350 give 150 < 200, so offset
        // = -50.
        ResetPos();

        //变换到panel坐标系下的坐标
        Vector3 pos = item.transform.localPosition;//item在本地坐标
        UIStoreItemHeigh itemGeneral = item;
        float top = pos.y;
        float bottom = top - itemGeneral.Heigh;
        Vector3 sPos = scrollView.transform.localPosition; //scrollview.panel 在scrollview.parent的坐标系下的坐标
        top += sPos.y;
        bottom += sPos.y;

        Vector2 panelSize = scrollView.panel.GetViewSize();
        float offset = 0 ;
        if (top > panelSize.y / 2)
        {
            offset = panelSize.y / 2 - top; //注意方向
        }else if (bottom < -panelSize.y / 2)
        {
            offset = -bottom - panelSize.y / 2;
        }
        else if (totalHeight - sPos.y < panelSize.y / 2 && totalHeight > panelSize.y)//已经到达最底部了
        {
            offset = totalHeight - sPos.y - (panelSize.y/2); //这个得认真推算 上面的offset可以在物体本身的坐标系中推算
        }

        scrollView.MoveRelative(Vector3.up * offset);
    }


    /// <summary>
    /// Passes straight through to the scroll view panel's depth.
    /// </summary>
    public int Depth
    {
        get { return scrollView.panel.depth; }
        set { scrollView.panel.depth = value; }
    }


    protected override void Init()
    {
        foreach (UIStoreItemHeigh item in splits)
        {
            item.SetItemActive(false);
        }
        foreach (var item in styles)
        {
            ((UIStoreItemHeigh)item.item).SetItemActive(false);
        }

        // ShopType.NONE means SetParam has not been called yet, so there is nothing to show.
        if(mShopType != ShopType.NONE)
            Refresh();
    }

    public void SetParam(ShopType shopType,ShopItem.SubType subType)
    {
        mShopType = shopType;
        mSubType = subType;

        if(bInited)
            Refresh();
    }

    private void Refresh()
    {

        List<ShopItem> shopItems = ShopPurchaseMgr.Instance.getShopItms(mShopType);

        // With no items, itemList and the layout are left untouched.
        if(shopItems == null || shopItems.Count == 0)
            return;
        var dic = DispatchStoreItems(shopItems, mSubType);
        
        if (dic.Count == 0)
            return;
        // When only one group exists, two Recommend header clones are added ahead of it.
        if (dic.Count == 1)
        {
            itemList.Add(GetSubType(ShopItem.SubType.Recommend).Clone(junct));
            itemList.Add(GetSubType(ShopItem.SubType.Recommend).Clone(junct));
        }

        foreach (var kvp in dic)
        {
            UIStoreSubType subType = GetSubType(kvp.Key);
            if (subType == null)
            {
                // A sub type with no matching header template is logged, and its whole group is
                // skipped.
                Debugger.LogError("error sub type : " + kvp.Key);
                continue;
            }
            else
            {
                //sub type
                itemList.Add(subType.Clone(junct));
                //items
                List<Tuple<PurchaseData, bool>> list = kvp.Value;
                for (int i = 0; i < list.Count; i++)
                {
                    itemList.Add(CreateItem(list[i]));
                }
            }
        }

        ResetPos();

        // finalClipRegion holds centre x, y and size z, w, so Cr.y + Cr.w / 2 is the clip region's
        // top edge, and content is moved up by that amount.
        Vector4 Cr = scrollView.panel.finalClipRegion;
        scrollView.MoveRelative((Cr.y + Cr.w / 2) * Vector2.up);
    }

    /// <summary>
    /// 把商品分类
    /// Tuple2: 是否超值
    /// </summary>
    /// <param name="shopList"></param>
    /// <param name="subType"></param>
    /// <returns></returns>
    private Dictionary<ShopItem.SubType, List<Tuple<PurchaseData, bool>>> DispatchStoreItems(List<ShopItem> shopList, ShopItem.SubType subType)
    {
        // Purchases with no data are logged and dropped before any grouping.
        Dictionary<ShopItem.SubType, List<Tuple<PurchaseData, bool>>> dic = new Dictionary<ShopItem.SubType, List<Tuple<PurchaseData, bool>>>();
        List<Tuple<PurchaseData, bool>> list;
        for (int i = 0; i < shopList.Count; i++)
        {
            var purchase = ShopPurchaseMgr.Instance.getPurchData(shopList[i].purchaseId);

            if (purchase == null)
            {
                Debugger.LogError("error purchse index : " + shopList[i].purchaseId);
                continue;
            }

            // subType is used as a bit mask: an item is kept only if its own subType shares a bit
            // with it.
            if ((subType & shopList[i].subType) == 0)
                continue;
            if (!dic.TryGetValue(shopList[i].subType, out list))
            {
                list = new List<Tuple<PurchaseData, bool>>();
                dic[shopList[i].subType] = list;
            }

            if (StoreSaleSystem.Instance.IsValidOnSale(purchase.purchaseIndex))
            {
                // Inserts after the last leading on-sale entry, so on-sale purchases stay first in
                // arrival order; e.g. A (sale), B, C (sale) becomes A, C, B.
                int index = 0;
                while (index < list.Count)
                {
                    if (!list[index].mVal2)
                        break;
                    index++;
                }
                list.Insert(index, new Tuple<PurchaseData, bool>(purchase, true));
            }
            else
            {
                list.Add(new Tuple<PurchaseData, bool>(purchase, false));
            }
                
        }

        return dic;
    }

    private UIStoreItem CreateItem(Tuple<PurchaseData,bool> purchase)
    {
        // Instantiates the style template whose type matches the purchase's ShowType, parents it
        // under junct, and hands it this content together with the on-sale flag.
        UIStoreItem tmp = CommonFunctions.CreateGO<UIStoreItem>(GetItemStyle(purchase.mVal1.ShowType));
        CommonFunctions.ResetTransform(tmp.transform, junct);
        tmp.SetParam(purchase.mVal1, this, purchase.mVal2);
        return tmp;
    }

    private void ResetPos()
    {
        // Stacks entries downward from y = 0 with a fixed 10-unit gap; the space field is not used
        // here. E.g. heights 40 and 60 put entries at 0 and -50, and totalHeight becomes 120.
        float pos = 0;
        for (int i = 0; i < itemList.Count; i++)
        {
            itemList[i].SetPosition(-pos*Vector3.up);
            itemList[i].SetItemActive(true);
            pos += (itemList[i].Heigh + 10);
        }
        totalHeight = (int)pos;
    }

    /// <summary>
    /// Returns the first template with a matching subType, or null when none matches.
    /// </summary>
    private UIStoreSubType GetSubType(ShopItem.SubType subType)
    {
        UIStoreSubType type = null;
        for (int i = 0; i < splits.Length; i++)
        {
            if (splits[i].subType == subType)
            {
                type = splits[i];
                break;
            }
        }

        return type;
    }

    /// <summary>
    /// Returns the first style's item whose type matches, or null when none does.
    /// </summary>
    private UIStoreItem GetItemStyle(PurchaseShowType type)
    {
        UIStoreItem item = null;
        for (int i = 0; i < styles.Length; i++)
        {
            if (styles[i].type == type)
            {
                item = styles[i].item;
                break;
            }
        }

        return item;
    }
}


/// <summary>
/// A header entry wrapping one widget; its height, position and active state all come from that
/// widget. Clone instantiates the widget under junct and wraps the copy through the private
/// constructor, so the serialized template itself is never placed in the list.
/// </summary>
[Serializable]
public class UIStoreSubType :UIStoreItemHeigh
{
    [SerializeField]
    private UIWidget split;

    public ShopItem.SubType subType;

    private UIStoreSubType(UIWidget w)
    {
        split = w;
    }


    int UIStoreItemHeigh.Heigh
    {
        get {  return split.height;}
    }

    void UIStoreItemHeigh.SetPosition(Vector3 pos)
    {
        split.transform.localPosition = pos;
    }

    void UIStoreItemHeigh.SetItemActive(bool active)
    {
        split.gameObject.SetActive(active);
    }

    public UIStoreItemHeigh Clone(Transform junct)
    {
        UIWidget split = CommonFunctions.CreateGO(this.split);
        CommonFunctions.ResetTransform(split.transform, junct);
        return new UIStoreSubType(split);
    }
}

/// <summary>
/// Pairs a show type with the item template that Refresh instantiates for it.
/// </summary>
[Serializable]
public class UIStoreItemStyle
{
    public PurchaseShowType type;
    public UIStoreItem item;
}
