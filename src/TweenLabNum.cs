using UnityEngine;

/// <summary>
/// Counts the number in a label from its current value to `to`.
/// </summary>
public class TweenLabNum : UITweener
{
	public int from;
	public int to;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		UILabel lab = GetComponent<UILabel>();
		if (lab != null)
		{
			lab.text = Mathf.RoundToInt(from + (to - from) * factor).ToString();
		}
	}

	public static TweenLabNum Begin(GameObject go, float duration, int to)
	{
		TweenLabNum t = Begin<TweenLabNum>(go, duration);
		UILabel lab = go.GetComponent<UILabel>();
		int cur;
		t.from = lab != null && int.TryParse(lab.text, out cur) ? cur : 0;
		t.to = to;
		return t;
	}
}
