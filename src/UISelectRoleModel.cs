using System;
using UnityEngine;

/// <summary>
/// One role icon. When selected, its button is disabled and it tweens to bigRate scale; when
/// unselected, the button is enabled again and it tweens back to scale 1.
/// </summary>
public class UISelectRoleModel : UIDisplayBase, IUISelectRoleModel
{
    [SerializeField]
    UISprite notify;
    [SerializeField]
    UISprite nameSprite;
    [SerializeField]
    UISprite baikuang;
    [Header("放大倍数")]
    [SerializeField]
    float bigRate = 1.5f;

    /// <summary>
    /// int.MinValue marks "no role assigned yet", which lets Init skip Refresh until SetRoleIndex
    /// has been called.
    /// </summary>
    [NonSerialized]
    public int roleIndex = int.MinValue;

    public static IUISelectRoleModel Null = new UISelectRoleModelNULL();

    // Use this for initialization
    protected override void Init()
    {
        if(roleIndex != int.MinValue)
        {
            Refresh();
        }
    }

    public void SetRoleIndex(int iRoleIndex)
    {
        this.roleIndex = iRoleIndex;
        // Refresh only runs once bInited is set; otherwise Init refreshes later, provided a role index
        // has been set.
        if(bInited)
        {
            Refresh();
        }
    }

    public void Selected()
    {
        GetComponent<UIButton>().isEnabled = false;
        TweenScale.Begin(gameObject, 0.3f, Vector3.one * bigRate);
    }

    public void UnSelected()
    {
        GetComponent<UIButton>().isEnabled = true;
        TweenScale.Begin(gameObject, 0.3f, Vector3.one);
    }


    void Refresh()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}

class UISelectRoleModelNULL: IUISelectRoleModel
{

    public void Selected()
    {
    }

    public void UnSelected()
    {
    }
}
