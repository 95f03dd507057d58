using UnityEngine;

/// <summary>
/// The boss met on a boss road; IsBeforeAccelerate is set when the runner takes the accelerate
/// strip before it and charges.
/// </summary>
public class Boss : MonoBehaviour
{
	public static Boss Instance;

	public bool IsBeforeAccelerate;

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
