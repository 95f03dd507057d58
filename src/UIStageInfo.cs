/*
 * Fills the stage preview panel for the stage that StageManager has prepared each time the panel
 * is enabled. It then reports the FirstStage guide step as done once the frame ends.
 */
using System.Collections;
using UnityEngine;

public class UIStageInfo : MonoBehaviour
{
    [SerializeField]
    [Header("积分")]
    private UILabel label_score;
    [SerializeField]
    [Header("材料")]
    private UILabel label_material;
    [SerializeField]
    [Header("奖励整体")]
    private GameObject awardGo;
    [SerializeField]
    [Header("关卡")]
    private UILabel label_stage;
    void Start()
    {

    }

    void OnEnable()
    {
        InitStageInfo();

        StartCoroutine(GuideFirstStage());
    }

    private void InitStageInfo()
    {
        StageInfo info = StageManager.Instance.GetStageInfo(StageManager.Instance.prepareStageIndex);
        // If several missions share a type, the last one wins. Other types are ignored, and a
        // label with no matching mission keeps its earlier text.
        foreach (StageInfo.StarMission mission in info.listStarMission)
        {
            if (mission.type == StageInfo.StarMission.Type.Score)
            {
                label_score.text = string.Empty + mission.Count;
            }
            else if (mission.type == StageInfo.StarMission.Type.Component)
            {
                label_material.text = string.Empty + mission.Count;
            }
        }
        label_stage.text = info.name;
        // The reward group stays visible only while the stage has fewer than three stars.
        awardGo.SetActive(Global.Instance.starMgr.getStarByStageId(StageManager.Instance.prepareStageIndex) < 3);
    }

    private IEnumerator GuideFirstStage()
    {
        // Waiting for the end of the frame lets the filled panel render once before the guide step
        // is marked done.
        yield return new WaitForEndOfFrame();
        GuideMgr.Instance.OnCmdDone(GuideId.FirstStage);
    }
}
