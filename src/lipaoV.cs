using UnityEngine;

public class lipaoV : MonoBehaviour {

	[SerializeField]
	private lipaoController lipao;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable(){
		// Enable and disable reset the controller, so a reused trigger starts fresh.
		lipao.SetOnenable();
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.layer == Layer.DRIVER ){
			SimDriving.Instance.SetLipaoV();
		}
	}

	void OnDisable(){
		lipao.SetOndisable();
	}
}
