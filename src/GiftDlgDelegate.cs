using System;
using System.Collections.Generic;

public class GiftDlgDelegate : ISubUIRegist
{
    public void Regist()
    {
        GiftSystem.Instance.ShowUI += handleOnShowGift;         
    }

    public void Remove()
    {
        GiftSystem.Instance.ShowUI -= handleOnShowGift;         
    }

    private void handleOnShowGift(List<PackNode.Elem> packs, Action onFinish)
    {
        // An empty or null pack list opens no dialog, and onFinish is never invoked.
        if(packs == null || packs.Count == 0) {
            Debugger.LogError("error node : ");        
            return;
        }

		UIDlgMount.ShowDlg(UIDlgId.PackDlg, Params.Factory.Create((object)new Tuple<List<PackNode.Elem>, Action>(
			packs, onFinish)));
    }
}
