/*
 * Turns each notification text from the notify system into a Notice dialog while registered;
 * Remove detaches the same handler.
 */
using System.Collections.Generic;

public class NotifyDlgRegist : ISubUIRegist
{
    void ISubUIRegist.Regist()
    {
        NotifySystem.Instance.Notify += Handle;
    }

    void ISubUIRegist.Remove()
    {
        NotifySystem.Instance.Notify -= Handle;
    }

    private void Handle(string text)
    {
		UIDlgMount.ShowDlg(UIDlgId.Notice, Params.Factory.Create(text));
    }
}
