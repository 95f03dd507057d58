/*
 * Store window with a props tab and a shop tab. Each tab is a DinDin_StoreContent cloned from one
 * prefab when first opened, then only hidden or shown. Init opens the props tab. A tab handler
 * returns at once if its tab is already showing; otherwise it restarts the tween sprite and hides
 * the other tab. Back switches to the Home window and destroys this one.
 */
using UnityEngine;

public class DinDin_StoreWindow : UIDisplayBase
{
    [SerializeField]
    private DinDin_StoreContent dindin_StoreContent;

    private DinDin_StoreContent propContent;
    private DinDin_StoreContent storeContent;

    [SerializeField]
    private GameObject TweenSprite;

    /// <summary>
    /// True while the props tab shows; it starts false so the PropBtnHander call in Init does not
    /// return early.
    /// </summary>
    private bool isPropContent = false;
	protected override void Init()
	{
        base.Init();
        PropBtnHander();
	}
    /// <summary>
    /// Opening the store: the gift packs tied to entering the shop pop.
    /// </summary>
    protected override void OnShow()
    {
        base.OnShow();
        // Reports entering the shop to GameNodeMessage each time the window is shown.
        GameNodeMessage.Instance.Execute(GameNode.EnterShop);
    }
    public void PropBtnHander()
    {
        if (isPropContent)
        {
            return;
        }

        isPropContent = true;
        // Turning the sprite off and on again makes its enable-time behaviour run again on each
        // tab switch.
        TweenSprite.SetActive(false);
        TweenSprite.SetActive(true);

        if (propContent == null)
        {
            propContent = CommonFunctions.CreateGO(dindin_StoreContent);
            CommonFunctions.ResetTransform(propContent.transform, transform);
            // The props tab lists Shop_Before items; the shop tab lists Shop_Store.
            propContent.SetParam(ShopType.Shop_Before);
        }
        else
        {
            propContent.gameObject.SetActive(true);
            // A reused tab is shown again and its rows re-laid from the top, so its scroll
            // position resets.
            propContent.ResetPos();
        }

        if (storeContent != null)
        {
            storeContent.gameObject.SetActive(false);
        }

    }

    public void StoreBtnHander()
    {
        if (!isPropContent)
        {
            return;
        }

        isPropContent = false;
        TweenSprite.SetActive(false);
        TweenSprite.SetActive(true);

        if (storeContent == null)
        {
            storeContent = CommonFunctions.CreateGO(dindin_StoreContent);
            CommonFunctions.ResetTransform(storeContent.transform, transform);
            storeContent.SetParam(ShopType.Shop_Store);
        }
        else
        {
            storeContent.gameObject.SetActive(true);
            storeContent.ResetPos();
        }

        if (propContent != null)
        {
            propContent.gameObject.SetActive(false);
        }
    }

    public void BackBtnHander()
    {
        // Switches to Home before destroying this window.
        UIWindowMount.ChangeWindow(UIWindowId.Home);
		GameObject.Destroy(this.gameObject);
    }
}
