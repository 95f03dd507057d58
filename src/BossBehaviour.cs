using UnityEngine;

/// <summary>
/// The boss fight's state on the boss road; IsStopAccelerateClip silences the accelerate strips'
/// sound until the runner takes the next strip.
/// </summary>
public class BossBehaviour : MonoBehaviour
{
	public static BossBehaviour Instance;

	public bool IsStopAccelerateClip;

	void Awake()
	{
		Instance = this;
	}

	void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}
}
