/*
 * Dialog shown when the player lacks jewels to revive, offering a jewel purchase matched to the
 * number needed. A countdown reveals the close button when it runs out, and taps on a collider
 * shorten it. Init reads the revive-time config, starts the countdown and hooks the tap handlers.
 * OnShow reads a (needed count, callback) tuple from the UINewDlg parameter and fills the labels.
 * OK starts a purchase and, on success, passes true to the callback and closes; close passes
 * false. An exception in Init or OnShow is logged and the dialog destroyed.
 */
using System;
using UnityEngine;

public class DinDin_LessJewelDlg : UIDisplayBase
{
    protected override void Init()
    {
        try
        {
            leftTimeConfig = SysConfig.Instance.IdMap_ReviveTime;
            // The countdown starts at i1 seconds; at zero it calls abandon, which only unhides the
            // close button and leaves the dialog open.
            mLeftTime = new LeftTimeObject(leftTimeConfig.i1, abandon);
            UIEventListener listener = UIEventListener.Get(eventListener.gameObject);
            listener.onClick += handleOnClick;
            listener.onDoubleClick += handleOnDoubleClick;
            closeBtn.SetActive(false);
        }
        catch (Exception e)
        {

            Debugger.LogError(e.Message);
            GameObject.Destroy(this.gameObject);
        }

    }
    protected override void OnShow()
    {
        try
        {
            UINewDlg dlg = this.GetComponent<UINewDlg>();
            if (dlg == null || dlg.mParam == null)
            {
                return;
            }
           // The parameter must be a Tuple<int, Action<bool>>, with mVal1 as the needed jewel
           // count and mVal2 as the result callback; anything else returns and leaves the labels
           // unfilled.
           Tuple<int, Action<bool>> val = dlg.mParam.Getobject() as Tuple<int, Action<bool>>;
           if (val == null)
           {
               return ;
           }
           mNeedNum = val.mVal1;
           cb = val.mVal2;
           // Picks the revive pay-list purchase matched to mNeedNum. Its price val is the key
           // given to IAPMgr.getItem, and the label shows that item's price with the jewel count
           // the purchase gives.
           PurchaseData data = ExpendMgr.instance.GetMatchedIap(AndroidUtil.Instance.getRevivePayList(), mNeedNum);
           int des = data.price.val;
           ConfigIAP.Item m = IAPMgr.instance.getItem(des);
           float num1 = m.price;
           int num =  data.item.num;
           buyNum2.text = string.Format(Localization.Get("LessJewel_Buy"), num1, num);
           UnityEngine.Debug.Log("mNeedNum = "+ mNeedNum +", num =" + num +", jewel = " +JewelMgr.Instance.jewel);
           jewels.text  = JewelMgr.Instance.jewel.ToString();

            UMengAPI.Revive_LessJewel_Show();

        }
        catch (Exception e)
        {

            Debugger.LogError(e.Message);
            GameObject.Destroy(this.gameObject);
        }

    }

    public void handleOnOK()
    {
        try
        {
            // The pay type from getPayType(1) is kept only if it is "default", "ChangeUI" or
            // "WeChat"; any other value becomes "default".
            var useWeChat = AndroidUtil.Instance.getPayType(1);
            if (useWeChat == "default" || useWeChat == "ChangeUI" || useWeChat == "WeChat")
                Global.Instance.useWechatPay = useWeChat;
            else
                Global.Instance.useWechatPay = "default";
            UnityEngine.Debug.Log(Global.Instance.useWechatPay);
            UMengAPI.Revive_LessJewel_Ok();
            ExpendMgr.instance.BuyJewelByNum(mNeedNum, (bool b) =>
            {
                try
                {
                    // On a false result nothing happens, so the dialog stays open for another try
                    // or for close.
                    if (b == true)
                    {
                        UMengAPI.Revive_LessJewel_OK_Success(ReviveSystem.Instance.GetPrice(), mNeedNum);
                        if (cb != null)
                        {
                            cb.Invoke(true);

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
        // Each counted tap takes i2 seconds off the countdown; isSingleClick chooses whether
        // single or double clicks count.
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
            cb.Invoke(false);
            
        }
        close();
    }

    void Update()
    {
        mLeftTime.Decrease(RealTime.deltaTime);
        // The fill shows the remaining time as a fraction of the full i1 seconds.
        leftTimeSprite.fillAmount = mLeftTime.mLeftTime / leftTimeConfig.i1;
    }
    private void abandon()
    {
        closeBtn.SetActive(true);
    }
    /// <summary>
    /// Destroys the dialog, then unmounts JewelLessDlg from UIDlgMount.
    /// </summary>
    private void close()
    {
       
        GameObject.Destroy(this.gameObject);
        UIDlgMount.UnMount(UIDlgId.JewelLessDlg);
    }

    [SerializeField]
    private UILabel buyNum2;
    [SerializeField]
    private Buy2GetBtn btnSwithc;
    /// <summary>
    /// Callback from the show parameter: true after a successful purchase, false on close.
    /// </summary>
    private Action<bool> cb;
    private LeftTimeObject mLeftTime;
    private Int_Int leftTimeConfig;
    #region 激励相关

    [SerializeField]
    private UISprite leftTimeSprite;
   
    [SerializeField]
    private BoxCollider eventListener;
    [SerializeField]
    private bool isSingleClick;
    [SerializeField]
    private GameObject closeBtn;
    [SerializeField]
    private UILabel jewels;
   
    #endregion

    private int mNeedNum;
}
