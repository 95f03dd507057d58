/*
 * Shows how many skill consumables the player holds and switches on the cooldown cover while the
 * skill timer runs, but only after the endless stage's training section is passed.
 */
using UnityEngine;

public class SkillConsumNum : MonoBehaviour
{
	[SerializeField]
	private UILabel lab;

	[SerializeField]
	public CDCover cdCover;

	private void Awake()
	{

		// When the object is inactive, Update never runs.
		gameObject.SetActive(StageManager.Instance.HasStagePassedTrainingSection(SysConfig.Instance.IdMap_EndlessStageIndex));
		if (cdCover)
		{
			cdCover.RegisterEvent("Event_DalvivoSkillEnd");
		}
	}

	private void Update()
	{
		if (lab)
		{
			lab.text = PropManager.Instance.getPropNum(SysConfig.Instance.IdMap_SkillConsumable).ToString();
		}

		if (cdCover && SimDriving.Instance.DalvivoSkillTimer != null)
		{
			cdCover.SwitchCover(true);
		}
	}
}
