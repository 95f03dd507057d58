/*
 * Shows the activity notice picture held by NotifyActSystem in a UITexture. If the system is
 * disabled or the picture is null when the dialog is shown, the error is logged and the dialog
 * destroys itself; handleOnClose destroys it as well.
 */
using System;
using UnityEngine;

public class UIDlgActNotify : UIDisplayBase
{
    [SerializeField]
    UITexture tex;

    #region inherit

    override protected void OnShow()
    {
        try
        {
            if (!NotifyActSystem.Instance.enable)
            {
                throw new Exception("逻辑错误！当前活动公告不可用");
            }
            RefreshContent(NotifyActSystem.Instance.texture);
        }
        catch (Exception e)
        {
            Debugger.LogError(e.Message);
            GameObject.Destroy(gameObject);
        }
    }

    #endregion

    private void RefreshContent(Texture2D content)
    {
        if (content == null)
        {
            throw new ArgumentNullException("活动图片为null");
        }

        tex.mainTexture=content;
        // Resizes the widget to the texture's pixel dimensions.
        tex.MakePixelPerfect();

    }

    public void handleOnClose()
    {
        GameObject.Destroy(gameObject);
    }

}
