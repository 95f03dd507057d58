using UnityEngine;

/// <summary>
/// The training guide over the run window: it shows the move a training trigger asks for, with
/// its message, until the next one.
/// </summary>
public class UITrainWindow : MonoBehaviour
{
	static UITrainWindow s_current;

	public InputMove move;
	public string message;

	public static void ShowGuide(Transform parent, EventTrainMove e)
	{
		if (e == null)
		{
			return;
		}
		if (!s_current)
		{
			GameObject go = new GameObject("TrainGuide");
			CommonFunctions.ResetTransform(go.transform, parent);
			s_current = go.AddComponent<UITrainWindow>();
			go.AddComponent<UILabel>();
		}
		s_current.move = e.derection;
		s_current.message = Localization.Get("TrainMove_" + e.messageId);
		s_current.GetComponent<UILabel>().text = s_current.message;
	}
}
