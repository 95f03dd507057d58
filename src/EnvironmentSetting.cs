using UnityEngine;

/// <summary>
/// The scene's look for the time of day (fog, light, sky). Nothing is drawn: it keeps the
/// environment index it was given.
/// </summary>
public class EnvironmentSetting : MonoBehaviour
{
	static EnvironmentSetting s_instance;
	public static EnvironmentSetting Instance
	{
		get
		{
			if (!s_instance)
			{
				s_instance = FindObjectOfType<EnvironmentSetting>();
				if (!s_instance)
				{
					s_instance = new GameObject("EnvironmentSetting").AddComponent<EnvironmentSetting>();
				}
			}
			return s_instance;
		}
	}

	public int curEnvironment;

	public void SetEnvironment(int index)
	{
		curEnvironment = index;
	}

	/// <summary>
	/// True while the sky of a boss entrance shows.
	/// </summary>
	public bool isBossSky;

	public void OnbossShowSky()
	{
		isBossSky = true;
	}
}
