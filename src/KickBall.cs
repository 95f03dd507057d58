using UnityEngine;

/// <summary>
/// A ball on the road: an obstacle that skills leave alone; a target (Bulleye) the runner hits
/// kicks it away.
/// </summary>
public class KickBall : MonoBehaviour
{
	public bool IsKicking { get; private set; }

	public void IgniteKicking()
	{
		if (IsKicking)
		{
			return;
		}
		IsKicking = true;
		Obstacle ob = GetComponent<Obstacle>();
		if (ob)
		{
			ob.FlyAway(Role.AttackSource.Avatar);
		}
	}
}
