using UnityEngine;

/// <summary>
/// The main object of the notify_act bundle: the activity notice picture and whether the notice is
/// on. A bundle with valid false turns the notice off.
/// </summary>
public class VersionActivity : MonoBehaviour
{
	public bool valid;

	public Texture2D tex;
}
