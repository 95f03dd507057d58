using System.Collections;
using UnityEngine;

/// <summary>
/// The endless run's result panel: score before and after its buffs (the extra-score multiplier
/// and the pet's percent) and the gold before and after its buffs, with the endless ladder around
/// the player as the server answered the run's score.
/// </summary>
public class ResultLimitless : MonoBehaviour
{
	[SerializeField]
	private UILabel score;
	[SerializeField]
	private UILabel scoreAfterBuff;
	[SerializeField]
	private UILabel scoreBuff;
	[SerializeField]
	private UILabel petBuff;
	[SerializeField]
	private UILabel gold;
	[SerializeField]
	private UILabel goldAfterBuff;
	[SerializeField]
	private RankChangeOnResult rankChange;

	/// <summary>
	/// The ladder comes after the player's card has filled itself (its Start), so the rank the
	/// ladder gives stays on the card.
	/// </summary>
	IEnumerator Start()
	{
		yield return null;
		rankChange.Init();
		rankChange.DealWithRankChange();
	}

	void OnDestroy()
	{
		rankChange.Purge();
	}

	public void refresh(int goldEarned, int scoreBefore, int scoreAfter, int extraScoreTimes, int petPercent, int goldAfterStageBuff, int goldAfterFinalBuff)
	{
		score.text = scoreBefore.ToString();
		scoreAfterBuff.text = scoreAfter.ToString();
		scoreBuff.text = "x" + Mathf.Max(1, extraScoreTimes);
		petBuff.text = "+" + petPercent + "%";
		gold.text = goldEarned.ToString();
		goldAfterBuff.text = goldAfterFinalBuff.ToString();
	}

	/// <summary>
	/// Leaves the result (home after an endless run).
	/// </summary>
	public void HandleOnContinue()
	{
		ResultWindow ui = GetComponentInParent<ResultWindow>();
		if (ui != null)
		{
			ui.handleOnContinue_Stage();
		}
	}
}
