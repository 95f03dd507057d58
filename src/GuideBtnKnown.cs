/*
 * Shows or hides a tutorial acknowledgement button for the guide picked in the inspector, handling
 * Forge, Endless, Battle and Bridge. Start reads GuideMgr progress, StageManager stage state and
 * other game state to decide whether the button appears, and for Endless, Battle and Bridge it
 * also begins that guide. Clicking the button starts a coroutine that waits for the frame to end,
 * hides the button and reports the guide's current command done to GuideMgr.
 */
using UnityEngine;
using System.Collections;

//引导button1
public class GuideBtnKnown : MonoBehaviour
{
    [SerializeField]
    GameObject btnKnown;                                                            //button„Äå Áü•ÈÅìÂï¶„Äç
    [SerializeField]
    GuideId guideId;
    /// <summary>
    /// Read only alongside GuideId.Bridge; Start handles Bridge only when this is 0.
    /// </summary>
    [SerializeField]
    int curCmdIndex;                                                           //ÂΩìÂâçÂëΩ‰ª§Á¥¢Âºï Âç≥Á¨¨Âá†Ê≠•

    void OnEnable()
    {
    }

    void Start()
    {
        // For guide ids not handled below, or Bridge with curCmdIndex other than 0, Start leaves
        // btnKnown in its scene state.
        if (guideId == GuideId.Forge)                                                                          //ÈîªÈÄ†Âô®ÂáªÁ¢éÂºïÂØº
        {
            // Forge shows the button only while Forge is the current guide, its command index is 0
            // or 1, and GuideMgr reports the current command over.
            if (GuideMgr.Instance.curGuideId == guideId && GuideMgr.Instance.CurCmdIndex() < 2 && GuideMgr.Instance.IsOverCurCmd)
            {
                btnKnown.SetActive(true);
                // This reports one Forge command done without a click, and the click reports
                // another, so showing and dismissing advance the guide by two commands.
                StartCoroutine(GuideForge());
            }
            else
            {
                btnKnown.SetActive(false);
            }
        }
        else if (guideId == GuideId.Endless)
        {
            // prepareStageIndex is overwritten from mapStageIndex first, so the check below tests
            // the map's stage, 103 here.
            StageManager.Instance.prepareStageIndex = StageManager.Instance.mapStageIndex;
            Debug.Log("guideId == GuideId.Endless");
            if (StageManager.Instance.prepareStageIndex == 103 && StageManager.Instance.IsEnterNextStage && !GuideMgr.Instance.isGuideFinish(GuideId.Endless))
            {
                Debug.Log("guideId == GuideId.Endless true");
                btnKnown.SetActive(true);
                GuideMgr.Instance.BeginGuide(guideId);
            }
            else
            {
                Debug.Log("guideId == GuideId.Endless false");
                btnKnown.SetActive(false);
            }
        }
        else if (guideId == GuideId.Battle)
        {
            StageManager.Instance.prepareStageIndex = StageManager.Instance.mapStageIndex;
            // Same rule as Endless, but for stage 108 and the Battle guide.
            if (StageManager.Instance.prepareStageIndex == 108 && StageManager.Instance.IsEnterNextStage && !GuideMgr.Instance.isGuideFinish(GuideId.Battle))
            {
                btnKnown.SetActive(true);
                GuideMgr.Instance.BeginGuide(guideId);
            }
            else
            {
                btnKnown.SetActive(false);
            }
        }
        else if (guideId == GuideId.Bridge && curCmdIndex == 0)
        {
            // Counts from the first four component lists of mix info (7, 1) feed SpendComponent,
            // so that list must hold at least four entries.
            MixInfo info = ComponentMgr.Instance.GetMixInfo(7, 1);   //Êãº32ÁâáÊñπÂùóÂ¢ô
            int num0 = info.listMixComponent[0].Count;
            int num1 = info.listMixComponent[1].Count;
            int num2 = info.listMixComponent[2].Count;
            int num3 = info.listMixComponent[3].Count;
            // All three must hold: SpendComponent returns true for those counts with false passed
            // last, Bridge is unfinished, and stage 104 has at least one star.
            if (ComponentMgr.Instance.SpendComponent(num0, num1, num2, num3, false) && !GuideMgr.Instance.isGuideFinish(GuideId.Bridge) && Global.Instance.starMgr.getStarByStageId(104) >= 1)
            {
                btnKnown.SetActive(true);
                Debug.Log("btnKnown.SetActive(true);");
                GuideMgr.Instance.BeginGuide(GuideId.Bridge);
            }
            else
            {
                btnKnown.SetActive(false);
                Debug.Log("btnKnown.SetActive(false);");
            }
        }
    }

    IEnumerator GuideForge()
    {
        // Yielding one fixed update defers the report until after Start has returned.
        yield return new WaitForFixedUpdate();
        Debug.Log("GuideForge known");
        GuideMgr.Instance.OnCmdDone(GuideId.Forge);
    }

    public void OnHandleBtnKnown()
    {
        Debug.Log("HandleOnKnown");
        if (guideId == GuideId.Forge)
        {
            StartCoroutine(GuideForge1());
        }
        else if (guideId == GuideId.Endless)
        {
            StartCoroutine(GuideEndless1());
        }
        else if (guideId == GuideId.Battle)
        {
            StartCoroutine(GuideBattle1());
        }
        else if (guideId == GuideId.Bridge)
        {
            StartCoroutine(GuideBridge1());
        }
        else if (guideId == GuideId.Bridge && curCmdIndex == 2)
        {
            StartCoroutine(GuideBridge3());
        }
    }

    IEnumerator GuideForge1()
    {
        Debug.Log("Guide1 begain");
        // The button hides and the command is reported only after the click's frame ends.
        yield return new WaitForEndOfFrame();
        btnKnown.SetActive(false);
        GuideMgr.Instance.OnCmdDone(GuideId.Forge);
        Debug.Log("Guide1 end");
    }

    IEnumerator GuideEndless1()
    {
        yield return new WaitForEndOfFrame();
        btnKnown.SetActive(false);
        GuideMgr.Instance.OnCmdDone(GuideId.Endless);
    }

    IEnumerator GuideBattle1()
    {
        yield return new WaitForEndOfFrame();
        btnKnown.SetActive(false);
        GuideMgr.Instance.OnCmdDone(GuideId.Battle);
    }

    IEnumerator GuideBridge1()
    {
        // GuideBridgePos runs in the click's frame, before the yield, and the button hides after
        // that frame ends.
        MapInstance.Instance.GuideBridgePos();         //Ê°•Âá∫Áé∞
        yield return new WaitForEndOfFrame();
        btnKnown.SetActive(false);
        GuideMgr.Instance.OnCmdDone(GuideId.Bridge);
    }

    IEnumerator GuideBridge3()
    {
        MapInstance.Instance.GuideBridgePos();         //Ê°•Âá∫Áé∞
        yield return new WaitForEndOfFrame();
        btnKnown.SetActive(false);
        GuideMgr.Instance.OnCmdDone(GuideId.Bridge);
    }
}
