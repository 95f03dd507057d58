/*
 * Shows the tip for bought items: it builds one label from the item list, slides the panel in, and
 * after ShowTime slides it out and destroys the object. Each new parameter rebuilds the text and
 * restarts the countdown, so repeated purchases keep a single tip up longer.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIBuyItemSuccessTip : UIDisplayBase
{
    [SerializeField] private UILabel lab;

    [SerializeField] private AnimationCurve showCurve;
    [SerializeField] private AnimationCurve hideCurve;
    [Header("动画时间")]
    [SerializeField]
    private float duration;
    [SerializeField] private GameObject target;
    [SerializeField, Header("显示时间")] private float ShowTime;
    private ScheduleObject mshc = ScheduleObject.Create();
    protected override void Init()
    {
        NewUITip tip = GetComponent<NewUITip>();
        if (tip == null)
        {
            return;
        }

        Refresh(tip.mParam);
        tip.onParamChange += cb_paramChange;
    }

    protected override void OnShow()
    {
        // Resetting y to 100 first makes every show tween start from the same place.
        target.transform.localPosition = Vector3.up * 100f;

        TweenPosAxis.Begin(target, duration, -100f, TweenPosAxis.Axis.y).animationCurve = showCurve;
    }

    //消失
    private void FadeOut()
    {
        var tp = TweenPosAxis.Begin(target, duration, 100f, TweenPosAxis.Axis.y);
        tp.animationCurve = hideCurve;
        tp.SetOnFinished(() =>
        {
            Destroy(gameObject);
        });
    }

    private void Refresh(Params.Param param)
    {
        // The parameter must hold a List<BaseItem>. For two items with counts 3 and 5, the text is
        // the "str_get" string, then name1, "X3", name2, "X5", with no separators; items without
        // prop info are skipped.
        var list = param.Getobject() as List<BaseItem>;

        string itemList = Localization.Get("str_get");
        for (int i = 0; i < list.Count; ++i)
        {
            var info = PropManager.Instance.GetPropInfo(list[i].id);
            if (info == null)
            {
                continue;
            }
            itemList += info.PropName;
            itemList += "X" + list[i].num;
        }
        lab.text = itemList;
       
        // Clearing first drops a pending fade, so a parameter change restarts the ShowTime
        // countdown instead of scheduling a second FadeOut.
        mshc.Clear();
        mshc.AddSchedule(ShowTime, (() =>
        {
            FadeOut();
        }));
    }


    private void cb_paramChange(Params.Param param)
    {
        Refresh(param);
    }

    private void Update()
    {
        // The schedule only advances here, by RealTime.deltaTime each frame.
        mshc.Update(RealTime.deltaTime);
    }
}
