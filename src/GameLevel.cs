using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The stage map's level markers: which levels are open, the stars each shows, and the bridge
/// between level 10 and level 11 that is built one piece at a time.
/// </summary>
public class GameLevel : MonoBehaviour
{
	/// <summary>
	/// The build button standing on the bridge site.
	/// </summary>
	public GameObject Bridge_btn;

	/// <summary>
	/// Seconds the build animation of one bridge piece takes.
	/// </summary>
	public float buildTime = 2f;

	readonly HashSet<int> unlocked = new HashSet<int>();
	readonly Dictionary<int, int> stars = new Dictionary<int, int>();

	/// <summary>
	/// Opens the level; effect plays the unlock effect on its marker.
	/// </summary>
	public void UnlockGameLevel(int level, bool effect)
	{
		unlocked.Add(level);
		if (effect)
		{
			Debugger.Log("level unlocked: " + level);
		}
	}

	/// <summary>
	/// True when the level is open and can be played.
	/// </summary>
	public bool IsLockGameLevel(int level)
	{
		return unlocked.Contains(level);
	}

	public void Finish_StarLogo(int level, int starCount)
	{
		stars[level] = Mathf.Clamp(starCount, 0, 3);
	}

	public int GetStarLogo(int level)
	{
		int n;
		return stars.TryGetValue(level, out n) ? n : 0;
	}

	/// <summary>
	/// Plays the build of count bridge pieces, then saves them; with the last piece the button of
	/// level 11 opens.
	/// </summary>
	public IEnumerator BuildBridge(int count)
	{
		yield return new WaitForSeconds(buildTime);
		StageManager.Instance.BuildBridge = Mathf.Min(StageManager.Instance.BuildBridge + count, 11);
		if (MapInstance.Instance)
		{
			MapInstance.Instance.PlayHint();
			if (StageManager.Instance.BuildBridge >= 11)
			{
				MapInstance.Instance.UnLockButton11();
			}
		}
	}
}
