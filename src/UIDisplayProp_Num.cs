/*
 * Shows a prop's icon and count. SetParam stores the prop index and number and refreshes at once
 * if already initialised. Otherwise Init refreshes later, but only for an index above 0.
 */
using UnityEngine;

public class UIDisplayProp_Num : UIDisplayBase
{
    [SerializeField]
    private UISprite icon;

    [SerializeField]
    private UILabel count;

    private int mPropIndex = -1;
    private int num = -1;



    /// <summary>
    /// If bInited is set, refreshes right away. Otherwise the values wait for Init.
    /// </summary>
    public void SetParam(int propIndex,int num)
    {
        mPropIndex = propIndex;
        this.num = num;

        if (bInited)
        {
            Refresh();
        }
        
    }

    protected override void Init()
    {
        if (mPropIndex > 0)
        {
            Refresh();
        }
    }

    private void Refresh()
    {
        PropInfo pInfo = PropManager.Instance.GetPropInfo(mPropIndex);
        // An unknown index is logged and leaves the icon and label unchanged.
        if (pInfo == null)
        {
            Debugger.LogError("error mPropIndex : " + mPropIndex);
            return;
        }
        
        icon.spriteName = pInfo.PropIconName;
        count.text = num.ToString();
    }
}
