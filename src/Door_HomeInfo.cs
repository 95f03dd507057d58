using UnityEngine;

/// <summary>
/// The temple door of the home set: its two door-wing tweens (held until the door opens) and the
/// snake and scorpion spirits shown once it is open.
/// </summary>
public class Door_HomeInfo : MonoBehaviour
{
	public TweenRotation door;
	public TweenRotation door1;
	public GameObject shejing;
	public Shanshenmiao_xiezijing xiezijing;
}
