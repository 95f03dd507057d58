/*
 * Lottery store window that lists every Shop_Lottery shop item as a copy of a template row,
 * stacked downward from startPos. Init creates one row per item and passes it the purchase id,
 * while the template itself stays hidden. Configuration errors are logged and destroy the window.
 * handleOnBuySuccess reveals the phone-number panel.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UIStoreLottery : UIDisplayBase
{
    [SerializeField]
    UIPanel panel;
    [SerializeField]
    UIStoreLotteryPrefab prefab;
    [SerializeField]
    Transform startPos;
    [SerializeField]
    GameObject phoneNum;

    void Awake()
    {
        try
        {
            prefab.gameObject.SetActive(false);
            phoneNum.SetActive(false);
        }
        catch(Exception e)
        {
            Debugger.LogError(e.Message);
            gameObject.SetActive(false);
        }
    }

    protected override void Init()
    {
        try
        {
            if(prefab == null)
            {
                throw new Exception("prefab 未初始化");
            }
            List<ShopItem> itemList = ShopPurchaseMgr.Instance.getShopItms(ShopType.Shop_Lottery);
            if(itemList == null || itemList.Count == 0)
            {
                throw new Exception("t_shop表中Shop_Lottery类型商品配置错误");
            }
            for(int i = 0;i < itemList.Count;++i)
            {
                ShopItem item = itemList[i];
                UIStoreLotteryPrefab go = CommonFunctions.CreateGO<UIStoreLotteryPrefab>(prefab);
                CommonFunctions.ResetTransform(go.transform, startPos);
                // Each row sits one template height below the previous one; with a height of 80,
                // the third row (i = 2) lands at y = -160.
                go.transform.localPosition = Vector3.down * i * prefab.height;
                go.gameObject.SetActive(true);
                go.SetPurchaseIndex(item.purchaseId);
            }
        }
        catch(Exception e)
        {
            Debugger.LogError(e.Message);
            Destroy(gameObject);
        }
    }

    protected override void OnShow()
    {
        try
        {
            // Takes the next unused depth so the window draws over panels already shown.
            panel.depth = UIPanel.nextUnusedDepth;
            UMengAPI.IAP_Lottery_Show();
        }
        catch (Exception e)
        {
            Debugger.LogError(e.Message);
            Destroy(gameObject);
        }
    }

    public void handleOnClose()
    {
        Destroy(gameObject);
    }

    public void handleOnBuySuccess()
    {
        try
        {
            phoneNum.SetActive(true);
        }
        catch(Exception e)
        {
            Debugger.LogError(e.Message);
        }
    }
}
