/*
 * Handles paid revives during a stage through a lazily created singleton driven by the module
 * lifecycle. Init builds the revive price control and subscribes to stage start and finish, Start
 * registers for the revive event, and PrePurge removes all three handlers, so Init must run before
 * PrePurge. Each stage start resets the price control; a revive event opens the revive dialog,
 * offers to cover a jewel shortfall, or ends the stage as failed.
 */
using UnityEngine;

public class ReviveSystem : ISubModule, IPurge, IUpdate
{
    private PriceControl priceControl;
    static ReviveSystem s_instance;
    private SceneManager sceneMgr;

    void ISubModule.Init()
    {
        priceControl = PriceControl.Create(SysConfig.Instance.IdMap_Revive);
        sceneMgr = SceneManager.Instance;
        sceneMgr.onStageStart += cb_stageStart;
        sceneMgr.onStageFinish += cb_stageEnd;
    }

    void ISubModule.Start()
    {
        GlobalDispatcher.registEvent(SimDriving.Event_Revive, cb_showRevive);
    }

    void IUpdate.Update()
    {
    }

    void IPurge.Purge()
    {
        // The next Instance access creates a fresh ReviveSystem whose price control stays null
        // until Init runs.
        s_instance = null;
    }

    void IPurge.PrePurge()
    {
        sceneMgr.onStageStart -= cb_stageStart;
        sceneMgr.onStageFinish -= cb_stageEnd;
        GlobalDispatcher.removeEvent(SimDriving.Event_Revive, cb_showRevive);
    }

    public static ReviveSystem Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new ReviveSystem();
            }
            return s_instance;
        }
    }

    /// <summary>
    /// Ëé∑ÂèñÂΩìÂâçÂ§çÊ¥ªÂÆùÁü≥ËµÑË¥π
    /// </summary>
    public BasePrice GetPrice()
    {
        return priceControl.getPrice();
    }

    public void ReviveByMoney(System.Action<bool> cb = null)
    {
        BasePrice p = GetPrice();
        // The callback always receives Buy's result; only on success does the player revive, the
        // price control record a use and the revive get reported.
        ExpendMgr.instance.Buy(UmengItem.Revive, p, delegate (bool success)
        {
            if (success)
            {
                SimDriving.Instance.Revive(true);
                priceControl.UseIt();
                //Ê∏∏ÊàèÂÜÖË¥≠‰π∞Â§çÊ¥ª
                UMengAPI.Revive(p);
            }
            if (cb != null)
                cb(success);
        }, false);
    }

    void cb_stageStart(int stageIndex)
    {
        // Runs at every stage start, so the price control is reset to 0 for each stage.
        priceControl.Reset(0);
    }

    void cb_stageEnd(int stageIndex, bool success)
    {
    }

    void cb_showRevive(Events.IEvent e)
    {
        int propIndex = SysConfig.Instance.IdMap_Revive_PropIndex;
        int myPropNum = PropManager.Instance.getPropNum(propIndex);
        int times = SceneManager.Instance.reviveTimes;
        int[] needProps = SysConfig.Instance.IdMap_ReviveProp_NumList;
        // The revive count picks the prop requirement, clamped to the last entry: with {1, 2, 4},
        // times 1 gives 2 and times 5 gives 4.
        int propNum = (times >= needProps.Length) ? needProps[needProps.Length - 1] : needProps[times];

        BasePrice p = Instance.GetPrice();
        int myJewel = JewelMgr.Instance.jewel;
        // With a null price no revive is offered; after loading, the stage ends as failed.
        if (p == null)
        {
            LoadingUIMgr.showLoading1(delegate ()
            {
                StageManager.Instance.EndStage(SceneManager.Instance.GetCurrentStageID(), false);
            });
            return;
        }
        // Enough jewels opens the NewRevive dialog; otherwise the shortfall, e.g. price 30 with 20
        // jewels gives 10, goes to HandleOnJewelLess.
        if (myJewel >= p.val)
        {
            UIDlgMount.ShowDlg(UIDlgId.NewRevive, null);
        }
        else
        {
            CommonFunctions.HandleOnJewelLess(p.val - myJewel, delegate (bool b)
            {
                Debugger.Log("HandleOnJewelLess");
                // Every path that does not revive, a declined offer or a failed purchase, ends the
                // current stage as failed.
                if (b)
                {
                    Instance.ReviveByMoney(delegate (bool success)
                    {
                        if (!success)
                        {
                            LoadingUIMgr.showLoading1(delegate ()
                            {
                                StageManager.Instance.EndStage(SceneManager.Instance.GetCurrentStageID(), false);
                            });
                        }
                    });
                }
                else
                {
                    LoadingUIMgr.showLoading1(delegate ()
                    {
                        StageManager.Instance.EndStage(SceneManager.Instance.GetCurrentStageID(), false);
                    });
                }

            });
        }
    }
}
