using UnityEngine;

public class DinDin_StorePropContent : DinDin_ShopItem
{
    [SerializeField]
    private UILabel propExplain;

	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    /// <summary>
    /// Adds the description text after the base fields are drawn.
    /// </summary>
    protected override void OnShow()
    {
        if (mParam == null)
        {
            return;
        }
        base.OnShow();

        propExplain.text = mParam.Desc;
    }
}
