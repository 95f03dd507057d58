using UnityEngine;

/// <summary>
/// A tutorial step's check: the guide asks it whether the widget the player touched completes the
/// step.
/// </summary>
public abstract class GuideEvent : MonoBehaviour
{
	public abstract bool CheckGuideResult(GameObject widget);
}
