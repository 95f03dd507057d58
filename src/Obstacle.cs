using UnityEngine;

/// <summary>
/// Something on the road that stops the runner when it runs into it in its lane. It has LeftHP
/// hits left; knocked away (FlyAway) it is gone from the road.
/// </summary>
public class Obstacle : MonoBehaviour
{
	public int LeftHP = 1;

	/// <summary>
	/// Set once the obstacle was knocked away; it no longer blocks.
	/// </summary>
	public bool IsFlyAway { get; private set; }

	public Role.AttackSource flyAwaySource;

	public void FlyAway(Role.AttackSource source)
	{
		if (IsFlyAway)
		{
			return;
		}
		IsFlyAway = true;
		flyAwaySource = source;
		LeftHP = 0;
		if (this is SmallMonster)
		{
			SceneManager.Instance.OnMonsterKilled();
		}
		Destroy(gameObject);
	}
}
