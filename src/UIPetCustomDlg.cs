using UnityEngine;

/// <summary>
/// Only closing is handled; the dialog has no other behaviour.
/// </summary>
public class UIPetCustomDlg : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void handleOnClose()
	{
		GameObject.Destroy (gameObject);
	}
}
