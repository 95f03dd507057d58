/*
 * Creates the endless-mode result sub-UI and fills it from SceneManager with the earned gold, the
 * scores before and after buffs, the score and pet buffs, and the gold after the stage and final
 * buffs.
 */
using UnityEngine;

[System.Serializable]
public class SubUIInteractEndlessResult : SubUIInteract
{
    public override void Init()
    {
        // 创建 subUI
        ResultLimitless result = CreateSubUI<ResultLimitless>();
        // The arguments are passed in the order refresh expects; the first three are cast to int.
        result.refresh((int)SceneManager.Instance.GoldCoinEarned
                , (int)SceneManager.Instance.StageScore_BeforeBuff
                , (int)SceneManager.Instance.StageScore_AfterBuff
                , SceneManager.Instance.StageScoreBuff()
                , SceneManager.Instance.StagePetBuff()
                , SceneManager.Instance.GoldCoinEarnedAfterStageGoldBuff
                , SceneManager.Instance.GoldCoinEarnedAfterFinalBuff);
    }

    public override void Pruge()
    {
    }
}
