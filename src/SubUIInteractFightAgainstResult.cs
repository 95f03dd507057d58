/*
 * Creates the fight-against result sub-UI and passes it the earned gold and the pre-buff score,
 * which refresh uses to decide win, wait or loss.
 */
using UnityEngine;

[System.Serializable]
public class SubUIInteractFightAgainstResult : SubUIInteract
{
    public override void Init()
    {
        // 创建 subUI
        ResultFightAgainst result = CreateSubUI<ResultFightAgainst>();
        result.refresh((int)SceneManager.Instance.GoldCoinEarned, (int)SceneManager.Instance.StageScore_BeforeBuff);
    }

    public override void Pruge()
    {
    }
}
