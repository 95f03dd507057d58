/*
 * Shows the score multiplier beside a target widget, using one of three labels chosen by the
 * scene's prop multiplier and the extra-score count. OnEnable refreshes from
 * SceneManager.Instance.ExtraScoreRate and subscribes to three global events that all re-run that
 * refresh. OnDisable removes the same three handlers. Update keeps this object placed to the left
 * of the target.
 */
using UnityEngine;

public class MultipleScoreRate : MonoBehaviour {

	[System.Serializable]
	public class ScoreRateLables {
		public UILabel normal;
		public UILabel append;
		public UILabel doubles;

		/// <summary>
		/// Activates exactly one label for the state and writes the rate only into that one, so the
		/// other two keep stale text while hidden.
		/// </summary>
		internal void SetState (State s,int rate) {
			normal.gameObject.SetActive(s == State.Normal);
			append.gameObject.SetActive(s == State.Append);
			doubles.gameObject.SetActive(s == State.Double);
			UILabel target = null;
			switch (s) {
				case State.Normal: target = normal; break;
				case State.Append: target = append; break;
				case State.Double: target = doubles; break;
			}
			if (target != null) {
				target.text = rate.ToString();
			}
		}
	}

	internal enum State {
		Normal, Append, Double
	}

	[SerializeField]
	private UIWidget target;
	[SerializeField]
	private ScoreRateLables scoreLab;

	Vector3 lastPos = Vector3.zero;

	State state;

	void OnEnable () {
		RefreshMutipl(SceneManager.Instance.ExtraScoreRate);
		GlobalDispatcher.registEvent("Key_ExtraScoreStageChange", handleOnExtraScoreStageUpgrade);
		GlobalDispatcher.registEvent(SceneManager.Event_DoubleScore_Start, handleOnExtraScoreStageUpgrade);
		GlobalDispatcher.registEvent(SceneManager.Event_DoubleScore_Finish, handleOnExtraScoreStageUpgrade);
	}
	void OnDisable () {
		GlobalDispatcher.removeEvent("Key_ExtraScoreStageChange", handleOnExtraScoreStageUpgrade);
		GlobalDispatcher.removeEvent(SceneManager.Event_DoubleScore_Start, handleOnExtraScoreStageUpgrade);
		GlobalDispatcher.removeEvent(SceneManager.Event_DoubleScore_Finish, handleOnExtraScoreStageUpgrade);
	}

	void handleOnExtraScoreStageUpgrade (Events.IEvent e) {
		RefreshMutipl(SceneManager.Instance.ExtraScoreRate);
	}

	void Update () {
		Vector3 posOfTarget = target.transform.localPosition;
		// Places this object the widget's width plus 40 units to the left, e.g. target at x 0 with
		// width 100 gives x -140.
		posOfTarget -= Vector3.right * (target.width + 40);
		// Writes the transform only when the computed spot moves, not every frame.
		if (lastPos != posOfTarget) {
			lastPos = posOfTarget;
			transform.localPosition = lastPos;
		}
	}

	public void RefreshMutipl (int score) {
		state = State.Normal;
		int multiple = 1;
		// A prop multiplier above 1 wins over extra score, e.g. score 2 with PropScoreTimes 3
		// shows 6 on the double label. Append and Normal show the score unmultiplied.
		if (SceneManager.Instance.PropScoreTimes > 1) {
			state = State.Double;
			multiple = SceneManager.Instance.PropScoreTimes;
		} else if (ExtraScore.Instance.ExtraScoreTimes > 0) {
			state = State.Append;
		}
		score *= multiple;
		scoreLab.SetState(state,score);
	}
}
