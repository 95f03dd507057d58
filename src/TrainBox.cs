using UnityEngine;

/// <summary>
/// A box car of a train on the road. A slope car is a ramp that stays; the others are knocked away
/// (FlyAway) by skills.
/// </summary>
public class TrainBox : MonoBehaviour
{
	public bool IsSlope;

	public void FlyAway()
	{
		if (!IsSlope)
		{
			Destroy(gameObject);
		}
	}
}
