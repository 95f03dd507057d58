/*
 * Introduction dialog that takes a close callback from its UINewDlg parameters in Init and, on
 * close, destroys itself and runs that callback, logging any exception instead of letting it
 * escape.
 */
using UnityEngine;
using System;

public class UIGuideIntroduction : UIDisplayBase
{
    private System.Action onClose;

    protected override void Init()
    {
        UINewDlg newDlg = GetComponent<UINewDlg>();
        this.onClose = newDlg.mParam.GetDel();
    }

    public void handleOnClose()
    {
        try
        {
            Destroy(gameObject);
            // Unity defers Destroy to the end of the frame, so the callback still runs here.
            CommonFunctions.CallAction(this.onClose);
        } catch(Exception e)
        {
            Debugger.LogError(e.Message);
        }
    }
}
