using UnityEngine;

/// <summary>
/// The content of the notify_act bundle: whether the activity notice is on, and its picture.
/// </summary>
public class VersionActivity : MonoBehaviour
{
	public bool valid;

	public Texture2D tex;
}
