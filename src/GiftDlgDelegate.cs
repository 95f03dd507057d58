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

    // The pack dialog shown last, and the offers that wait for it to close, one after another.
    UINewDlg open;
    readonly Queue<Action> waiting = new Queue<Action>();

    private void handleOnShowGift(List<PackNode.Elem> packs, Action onFinish)
    {
        // An empty or null pack list opens no dialog, and onFinish is never invoked.
        if(packs == null || packs.Count == 0) {
            Debugger.LogError("error node : ");        
            return;
        }

        if (open != null && open.gameObject.activeSelf)
        {
            waiting.Enqueue(delegate { handleOnShowGift(packs, onFinish); });
            return;
        }
        if (open == null)
        {
            // The dialog they waited for went without closing, as the game started again.
            waiting.Clear();
        }
		open = UIDlgMount.ShowDlg(UIDlgId.PackDlg, Params.Factory.Create((object)new Tuple<List<PackNode.Elem>, Action>(
			packs, delegate { CommonFunctions.CallAction(onFinish); if (waiting.Count > 0) waiting.Dequeue()(); })));
    }
}
