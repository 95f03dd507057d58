/*
 * Shows the sub-UI at Init only once the endless stage's training section is passed and both the
 * prop and purchase IDs are positive.
 */
using UnityEngine;

[System.Serializable]
public class SubUIInteractExtraScore : SubUIInteract
{
	public override void Init()
	{
		if (StageManager.Instance.HasStagePassedTrainingSection(SysConfig.Instance.IdMap_EndlessStageIndex) && SysConfig.Instance.ExtraScorePropIndex > 0 && SysConfig.Instance.ExtraScore_PurchaseID > 0)
		{
			CreateSubUI().gameObject.SetActive(true);
		}
	}

	public override void Pruge()
	{
	}
}
