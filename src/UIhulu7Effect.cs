using UnityEngine;

/// <summary>
/// Turns effectGO on once, after delayTime seconds; Update stops counting after that.
/// </summary>
public class UIhulu7Effect : MonoBehaviour {

	public GameObject effectGO;

	bool isStart = false;
	public float delayTime = 1.0f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if (isStart) return;

		float f = Time.deltaTime;
		delayTime = delayTime - f;

		if(delayTime <= 0)
		{
			isStart = true;
			effectGO.SetActive (true);

		}

	}
}
