using UnityEngine;

/// <summary>
/// The window after a run: the stage, endless or battle result panel by the stage's type, made
/// under junct each time the window shows. From it the player plays the stage again or goes on
/// to the stage map, the battle window or home.
/// </summary>
public class ResultWindow : UIDisplayBase
{
	[SerializeField]
	private Transform junct;

	[SerializeField]
	private SubUIInteracStagesResult stagesResult;

	[SerializeField]
	private SubUIInteractEndlessResult endlessResult;

	[SerializeField]
	private SubUIInteractFightAgainstResult fightAgainstResult;

	private SubUIInteract current;

	protected override void OnShow()
	{
		switch (SceneManager.Instance.GetCurrentStageType())
		{
			case StageManager.StageType.Endless:
				current = endlessResult;
				break;
			case StageManager.StageType.fightAgainst:
				current = fightAgainstResult;
				break;
			default:
				current = stagesResult;
				break;
		}
		if (current != null)
		{
			current.Init();
		}
	}

	protected override void OnHide()
	{
		if (current != null)
		{
			current.Pruge();
			current = null;
		}
		if (junct)
		{
			foreach (Transform child in junct)
			{
				Destroy(child.gameObject);
			}
		}
	}

	/// <summary>
	/// Plays the same stage again.
	/// </summary>
	public void HandleOnTryAgain()
	{
		StageManager.Instance.prepareStageIndex = SceneManager.Instance.GetCurrentStageID();
		GameNodeMessage.Instance.Execute(GameNode.StartFighting);
	}

	/// <summary>
	/// Back to the stage map after a map stage, home after any other.
	/// </summary>
	public void handleOnContinue_Stage()
	{
		StageManager.StageType type = SceneManager.Instance.GetCurrentStageType();
		bool mapStage = type == StageManager.StageType.Normal || type == StageManager.StageType.Training;
		UIWindowMount.ChangeWindow(mapStage ? UIWindowId.StageSelect : UIWindowId.Home, null);
	}

	/// <summary>
	/// Back to the battle window for the next match.
	/// </summary>
	public void HandleOnContinue_Buttle()
	{
		UIWindowMount.ChangeWindow(UIWindowId.Battle, null);
	}
}
