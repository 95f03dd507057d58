/*
 * Lays an invisible click catcher over a real button while that button's guide tip is active.
 * Awake builds the catcher from the real button's transform, box collider and widget depth plus
 * one, so clicks reach it first; Update shows the catcher and the notify marker only while
 * GuideTipSystem reports the tip active. A click opens the tip's dialog, and confirming runs the
 * entry's action and finishes the guide, which clears the activity so the real button takes clicks
 * again.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class UIiGuideTipButton : MonoBehaviour 
{
    [SerializeField]
    private GameObject notify;

    [SerializeField]
    private UIButton realBtn;

    [SerializeField]
    private GuideTipIdentification id;

    private GameObject insteadBtn;

    void Awake ()
    {
        // Turning the object off here also stops Update, which uses insteadBtn and would have
        // nothing to show.
        if (realBtn == null || notify == null || !GuideTipSystem.Instance.enable)
        {
            gameObject.SetActive(false);
            return;
        }

        GameObject go = new GameObject();
        Transform goTrans = go.transform;
        Transform realTrans = realBtn.transform;
        goTrans.parent = transform;
        goTrans.position = realTrans.position;
        goTrans.localScale = realTrans.localScale;
        goTrans.eulerAngles = realTrans.eulerAngles;

        BoxCollider coll = go.AddComponent<BoxCollider>();
        BoxCollider realColl = realBtn.collider as BoxCollider;
        coll.center = realColl.center;
        coll.size = realColl.size;

        UIWidget widget = go.AddComponent<UIWidget>();
        UIWidget realWidget = realBtn.GetComponent<UIWidget>();
        // One depth above the real widget so the catcher receives the click.
        widget.depth = realWidget.depth + 1;

        UIEventListener ul = go.AddComponent<UIEventListener>();
        ul.onClick += handleOnClick;

        insteadBtn = go;
    }

    public void handleOnClick (GameObject go)
    {
        GuideTipEntry entry = GuideTipSystem.Instance.GetEntry(id);
        // An unknown id falls back to the real button's action so the click still does something.
        if (entry == null)
        {
            Debugger.LogError("error GuideTipID : " + id);
            DoRealAction();
            return;
        }

        Action onOk = null;
        switch (entry.type)
        {
            case GuideTipEntry.Type.Introduction:
                onOk = DoRealAction;
                break;
            case GuideTipEntry.Type.Present:
                onOk = GetSendPresentDel(entry.item);
                break;
        }

        ShowIntroductionUI(entry.uiName, onOk);
    }

    private void ShowIntroductionUI (string uiName, Action onOK)
    {
        // uiName must be the name of a UIDlgId member; Enum.Parse throws otherwise.
        UIDlgId dialogID = (UIDlgId)Enum.Parse(typeof(UIDlgId), uiName);
        UIDlgMount.ShowDlg(dialogID, Params.Factory.Create(() => 
        {
            onOK();
            // Finishing after onOK removes the tip from the active set, so the next Update hides
            // the catcher and marker.
            GuideTipSystem.Instance.FinishGuide(id);
        }));
    }

    private Action GetSendPresentDel(BaseItem item)
    {
        return () => {
            // For Present tips the item is awarded and shown in AwardInfoListDlg, with no callback
            // when that dialog closes.
            List<BaseItem> list = CommonFunctions.DispatchAward(item);
            UIDlgMount.ShowDlg(UIDlgId.AwardInfoListDlg, Params.Factory.Create(new Tuple<List<BaseItem>, Action>(list, null)));
        };
    }

    private void DoRealAction ()
    {
        GuideTipSkipTarget.DoSkip(id, realBtn);
    }

    void Update()
    {
        bool result = GuideTipSystem.Instance.CheckActivity(id);
        notify.SetActive(result);
        insteadBtn.SetActive(result);
    }
}
