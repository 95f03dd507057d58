using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A bullet an enemy fired at the runner; every live bullet is in listEnemyBullet.
/// </summary>
public class EnemyBullet : MonoBehaviour
{
	public static List<GameObject> listEnemyBullet = new List<GameObject>();

	void OnEnable()
	{
		listEnemyBullet.Add(gameObject);
	}

	void OnDisable()
	{
		listEnemyBullet.Remove(gameObject);
	}

	/// <summary>
	/// The bullet hit something and is gone.
	/// </summary>
	public void DestroyAfterHit()
	{
		listEnemyBullet.Remove(gameObject);
		Destroy(gameObject);
	}
}
