using UnityEngine;

/// <summary>
/// Empty behaviour; has no fields or logic to keep.
/// </summary>
public class SelectPet : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
