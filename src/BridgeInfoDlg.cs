using UnityEngine;

/// <summary>
/// Empty dialog behaviour; it only has an empty Start.
/// </summary>
public class BridgeInfoDlg : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
}
