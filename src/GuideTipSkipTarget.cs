/*
 * Maps a guide-tip id to the action run in place of a button's own click: ids in the table open a
 * window with a number parameter, and any other id runs the button's own onClick delegates. The
 * table is filled once in the static constructor.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public static class GuideTipSkipTarget 
{
    private static Dictionary<GuideTipIdentification, Action<UIButton>> skipDict;

    static GuideTipSkipTarget()
    {
        skipDict = new Dictionary<GuideTipIdentification, Action<UIButton>>();
        // Mission window with parameter 3; the next two entries open the same window with 1 and 2.
        skipDict.Add(GuideTipIdentification.OpenMission, (btn) => {
            UIWindowMount.ChangeWindow(UIWindowId.Mission, Params.Factory.Create(3));
        });

        skipDict.Add(GuideTipIdentification.OpenUpLadder, (btn) => {
            UIWindowMount.ChangeWindow(UIWindowId.Mission, Params.Factory.Create(1));
        });

        skipDict.Add(GuideTipIdentification.OpenOldPlayer, (btn) => {
            UIWindowMount.ChangeWindow(UIWindowId.Mission, Params.Factory.Create(2));
        });

        // An empty action, so for OpenSign the button's own onClick is not run either.
        skipDict.Add(GuideTipIdentification.OpenSign, (btn) => {
            // Do Nothing
        });

        // OpenExchange and OpenExchangeGift both open TopRun with parameter 1; OpenSingleTimesGift
        // below uses 2.
        skipDict.Add(GuideTipIdentification.OpenExchange, (btn) => {
            UIWindowMount.ChangeWindow(UIWindowId.TopRun, Params.Factory.Create(1));
        });

        skipDict.Add(GuideTipIdentification.OpenExchangeGift, (btn) => {
            UIWindowMount.ChangeWindow(UIWindowId.TopRun, Params.Factory.Create(1));
        });

        skipDict.Add(GuideTipIdentification.OpenSingleTimesGift, (btn) => {
            UIWindowMount.ChangeWindow(UIWindowId.TopRun, Params.Factory.Create(2));
        });
    }

    private static void DefaultAction (UIButton btn)
    {
        // Runs every delegate in the button's onClick list, as a real click would.
        EventDelegate.Execute(btn.onClick);
    }

    public static void DoSkip (GuideTipIdentification id, UIButton btn)
    {
        Action<UIButton> action = null;
        if (skipDict.TryGetValue(id, out action))
        {
            CommonFunctions.CallAction(action, btn);
        } else
        {
            DefaultAction(btn);
        }
    }
}
