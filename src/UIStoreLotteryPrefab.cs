/*
 * One row of the lottery store: it shows the price, name and icon of a purchase and buys it on
 * click. The purchase id may arrive before or after the row is initialised. Refresh runs from
 * SetPurchaseIndex once the row is initialised, or from OnShow when an id is already set. A
 * successful buy is reported to analytics and fires the inspector-assigned onBusSuccess delegate.
 */
using UnityEngine;
using System;

public class UIStoreLotteryPrefab : UIDisplayBase 
{
    [SerializeField]
    UIWidget back;
    [SerializeField]
    UISprite icon;
    [SerializeField]
    UILabel lab;
    [SerializeField]
    UIPrice price;
    [SerializeField]
    EventDelegate onBusSuccess;

    int purchaseIndex = 0;

    public int height
    {
        get
        {
            // Height of the background widget, which the window uses as row spacing.
            return back.height;
        }
    }

    public void SetPurchaseIndex(int index)
    {
        purchaseIndex = index;
        if (bInited)
        {
            Refresh();
        }
    }

    public void handleOnClick()
    {
        Global.Instance.useWechatPay = "ChangeUI";        
        try
        {
            // Purchase ids must be positive; 0 means SetPurchaseIndex was never called.
            if(purchaseIndex <= 0)
            {
                throw new Exception("参数未初始化！！！");
            }

            ShopPurchaseMgr.Instance.BuyProp(purchaseIndex, (success, list) =>
            {
                if(success)
                {
                    UMengAPI.IAP_Lottery_Success(purchaseIndex);
                    if(onBusSuccess != null)
                    {
                        onBusSuccess.Execute();
                    }
                }
            }, false);
        }
        catch(Exception e)
        {
            Debugger.LogError(e.Message);
        }
      
    }

    protected override void OnShow()
    {
        base.OnShow();

        if(purchaseIndex > 0)
        {
            Refresh();
        }
    }

    void Refresh()
    {
        try
        {
            PurchaseData data = ShopPurchaseMgr.Instance.getPurchData(purchaseIndex);
            if(data == null)
            {
                throw new Exception("商品id错误：" + purchaseIndex);
            }

            price.setPrice(data.price);
            lab.text = data.Name;
            // An item type other than prop or role throws in GetItemIcon, and the row is
            // destroyed.
            icon.spriteName = GetItemIcon(data.item);
        }
        catch(Exception e)
        {
            Debugger.LogError(e.Message);
            Destroy(gameObject);
        }
    }

    string GetItemIcon(BaseItem item)
    {
        // Props use the prop icon name and role items use the role picture name.
        if (ItemTypeTools.isProp(item.type))
        {
            PropInfo info = PropManager.Instance.getPoppInfo(item.id);
            return info.PropIconName;
        }
        else if (ItemTypeTools.isRoleData(item.type))
        {
            RoleInfo info = RoleManager.Instance.GetRoleInfo(item.id);
            return info.PicName;
        }
        else
        {
            throw new Exception("错误的道具类型 : " + item.ToString());
        }
    }
}
