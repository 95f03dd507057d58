/*
 * Creates the ResultStages panel on Init and fills it with the scene's earned gold and buffed
 * stage score, both truncated to int.
 */
using System;
using DotaProto;

[Serializable]
public class SubUIInteracStagesResult : SubUIInteract
{
    public SubUIInteracStagesResult()
    {
    }

    public override void Init()
    {
        var subui = this.CreateSubUI<ResultStages>();
        subui.refresh((int)SceneManager.Instance.GoldCoinEarned, (int)SceneManager.Instance.StageScore_AfterBuff);
    }

    public override void Pruge()
    {
        
    }
}
