using UnityEngine;

/// <summary>
/// One home scene set: the house with its show stand, where the role stands, and the forge cover.
/// </summary>
public class HomeGo : MonoBehaviour
{
	public GameObject house;

	public Transform roleJunct;

	/// <summary>
	/// Covers the show stand while the forge is open.
	/// </summary>
	public GameObject cover;

	/// <summary>
	/// Decoration hidden while the forge is open; may be absent.
	/// </summary>
	public GameObject r_dalvivo_open01;
}
