using UnityEngine;

/// <summary>
/// A trigger on a training road: when the runner reaches it, it tells the run window (by
/// Event_TrainMove) which move to teach.
/// </summary>
public class TrainMoveCollider : MonoBehaviour
{
	public const string Event_TrainMove = "Event_TrainMove";

	public InputMove move;
	public int messageId;
	public bool immediate;

	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.layer == Layer.DRIVER)
		{
			GlobalDispatcher.dispatchEvent(Event_TrainMove, new EventTrainMove(move, messageId, immediate));
		}
	}
}
