using UnityEngine;

public class DinDin_StoreShopContent : DinDin_ShopItem
{

	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    protected override void OnShow()
    {
        base.OnShow();
    }
}
