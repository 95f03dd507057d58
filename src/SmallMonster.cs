using System.Collections;
using UnityEngine;

/// <summary>
/// A small monster standing on the road: an obstacle that a kick or a train knocks away.
/// </summary>
public class SmallMonster : Obstacle
{
	/// <summary>
	/// Set once the monster was kicked.
	/// </summary>
	public bool IsKicked { get; private set; }

	public void KickMonster()
	{
		IsKicked = true;
	}

	/// <summary>
	/// Knocked along dir by a train, the monster is gone after a moment.
	/// </summary>
	public IEnumerator MonsterDie(Vector3 dir)
	{
		transform.position += dir;
		yield return null;
		FlyAway(Role.AttackSource.Avatar);
	}
}
