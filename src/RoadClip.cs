using UnityEngine;

/// <summary>
/// One piece of road, the root of a road clip prefab (Resources/RoadClip/): it is length long in z
/// from its position, and its children are the pickups (Prop) and obstacles (Obstacle) on it.
/// The generator notes which road setting it belongs to.
/// </summary>
public class RoadClip : MonoBehaviour
{
	public float length = 30f;

	public int RoadSettingIndex = -1;

	/// <summary>
	/// True when the clip ends its sequence of clips.
	/// </summary>
	public bool IsSequentialEnd;

	/// <summary>
	/// True when the clip was drawn by a road setting rather than placed on its own.
	/// </summary>
	public bool IsInterveneGenerated;

	public float StartZ { get { return transform.position.z; } }

	public float EndZ { get { return transform.position.z + length; } }
}
