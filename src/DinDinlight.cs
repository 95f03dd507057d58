using UnityEngine;

public class DinDinlight : MonoBehaviour {

	[SerializeField]
	private GameObject light;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Mirrors InCave every frame, so anything else that sets this light is overridden.
		if( SimDriving.Instance.InCave ){
			light.gameObject.SetActive(true);
		}else{
			light.gameObject.SetActive(false);
		}
	}
}
