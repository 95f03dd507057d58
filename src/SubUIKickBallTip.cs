using UnityEngine;

/// <summary>
/// The tip shown where a ball was kicked; it goes away after showTime seconds.
/// </summary>
public class SubUIKickBallTip : MonoBehaviour
{
	public float showTime = 1f;

	public Vector3 kickPos;

	public void SetParam(Vector3 pos)
	{
		kickPos = pos;
		Destroy(gameObject, showTime);
	}
}
