using UnityEngine;

/// <summary>
/// A giant block across the road that skills knock away.
/// </summary>
public class GiantBlock : MonoBehaviour
{
	public void FlyAway()
	{
		Destroy(gameObject);
	}
}
