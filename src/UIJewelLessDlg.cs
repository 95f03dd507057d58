/*
 * Runs the not-enough-jewels popup shown during revive. OnShow reads the needed jewel count and a
 * result callback from the UINewDlg parameter, then fills the price and balance labels, while
 * Update drains a countdown whose ring fill tracks the time left. Clicks on the listener collider
 * shorten the countdown, and the callback handed to it only reveals the close button. OK starts a
 * jewel purchase that reports true and closes on success, and Close reports false and closes. An
 * exception in Init or OnShow destroys the dialog.
 */
using UnityEngine;
using System;

public class UIJewelLessDlg : UIDisplayBase
{

    [SerializeField]
    private UILabel buyNum2;

    [SerializeField]
    private Buy2GetBtn btnSwithc;

    private Action<bool> cb;

    /// <summary>
    /// Countdown built in Init from the configured total i1 with abandon as its callback; Init must
    /// succeed before Update touches it.
    /// </summary>
    private LeftTimeObject mLeftTime;
    private Int_Int leftTimeConfig;
    [SerializeField]
    private UISprite leftTimeSprite;
    [SerializeField]
    [Header("点击事件触发器")]
    private BoxCollider eventListener;
    [SerializeField]
    [Header("是否响应单击")]
    private bool isSingleClick;
    [SerializeField]
    private GameObject closeBtn;

    [SerializeField]
    private UILabel jewels;

    private int mNeedNum;

    protected override void Init()
    {
        try
        {
            leftTimeConfig = SysConfig.Instance.IdMap_ReviveTime;
            mLeftTime = new LeftTimeObject(leftTimeConfig.i1, abandon);
            var listener = UIEventListener.Get(eventListener.gameObject);
            listener.onClick += handleOnClick;
            listener.onDoubleClick += handleOnDoubleClick;
            closeBtn.SetActive(false);
        }
        catch (Exception e)
        {
            Debugger.LogError(e.Message);
            Destroy(gameObject);
        }

    }

    protected override void OnShow()
    {
        try
        {
            UINewDlg uINewDlg = GetComponent<UINewDlg>();
            if (uINewDlg == null || uINewDlg.mParam == null)
            {
                // Without a parameter the dialog stays up with unfilled labels and no callback to
                // report to.
                return;
            }
            var p = uINewDlg.mParam.Getobject() as Tuple<int, Action<bool>>;
            if (p == null)
            {
                return;
            }

            mNeedNum = p.mVal1;
            cb = p.mVal2;
            PurchaseData Iap = ExpendMgr.instance.GetMatchedIap(AndroidUtil.Instance.getRevivePayList(), mNeedNum);
            
            var price = Iap.price.val;
            var item = IAPMgr.instance.getItem(price);
            var num = Iap.item.num;
            // The format gets the store item's price and the jewel count of the matched package.
            buyNum2.text = string.Format(Localization.Get("LessJewel_Buy"), item.price, num);
            jewels.text = JewelMgr.Instance.jewel.ToString();
            btnSwithc.SetState(AndroidUtil.Instance.IsGetButton());
            // 宝石不足弹窗显示事件
            UMengAPI.Revive_LessJewel_Show();
            
        }
        catch (Exception e)
        {
            Debugger.LogError(e.Message);
            Destroy(gameObject);
        }
    }

    public void handleOnOK()
    {
        try
        {
            var btnType = AndroidUtil.Instance.getPayType(1);
            // Only these three pay types pass through; any other value falls back to default.
            if(btnType == "default" || btnType == "ChangeUI" || btnType == "WeChat")
            {
                Global.Instance.useWechatPay = btnType;
            }
            else
            {
                Global.Instance.useWechatPay = "default";
            }
            Debug.Log(Global.Instance.useWechatPay);
            // 宝石不足的ok按钮统计
            UMengAPI.Revive_LessJewel_Ok();
            ExpendMgr.instance.BuyJewelByNum(mNeedNum, (b) =>
            {
                try
                {
                    // A failed purchase leaves the dialog open and does not invoke the callback.
                    if (b)
                    {
                        //宝石不足购买成功
                        UMengAPI.Revive_LessJewel_OK_Success(ReviveSystem.Instance.GetPrice(), mNeedNum);
                        if (cb != null)
                        {
                            cb(true);
                        }
                        close();
                    }
                }
                catch (Exception e)
                {
                    Debugger.LogError(e.Message);
                }
            });
        }
        catch (Exception e)
        {
            Debugger.LogError(e.Message);
        }
    }

    public void handleOnClick(GameObject go)
    {
        // Both gestures are wired, and isSingleClick picks which one shortens the countdown by i2.
        if (isSingleClick)
        {
            mLeftTime.Decrease(leftTimeConfig.i2);
        }
    }

    public void handleOnDoubleClick(GameObject go)
    {
        if (!isSingleClick)
        {
            mLeftTime.Decrease(leftTimeConfig.i2);
        }
    }

    public void handleOnClose()
    {
        if (cb != null)
        {
            cb(false);
        }
        close();
    }

    void Update()
    {
        mLeftTime.Decrease(RealTime.deltaTime);
        // Fill is the fraction of time left; for example, 3 of 6 seconds remaining gives 0.5.
        leftTimeSprite.fillAmount = mLeftTime.mLeftTime / leftTimeConfig.i1;
    }

    void abandon()
    {
        closeBtn.SetActive(true);
    }

    void close()
    {
        // OK-success and Close both end here, removing the object and unmounting its dialog id.
        Destroy(gameObject);
        UIDlgMount.UnMount(UIDlgId.JewelLessDlg);
    }
}
