/*
 * Firework prop. A driver-layer collider entering sets the animator's start flag. After that,
 * OnShowHuoxing spawns the spark prefab and OnShowLihua hides the animated model and spawns the
 * firework prefab. SetOnenable and SetOndisable return it to idle, and OnDisable also destroys the
 * last spawned object.
 */
using UnityEngine;

public class lipaoController : MonoBehaviour {

	[SerializeField()]
	private GameObject lipao;

	[SerializeField()]
	private Transform lipaoPos;

	[SerializeField()]
	private GameObject huoxing;

	[SerializeField()]
	private Transform huoxingPos;
    
	[SerializeField()]
	private Animator ani;
	/// <summary>
	/// Holds only the latest spawned object; each new spawn replaces the reference, so OnDisable
	/// destroys just that one.
	/// </summary>
	private GameObject go;

	private bool isstart;
	// Use this for initialization
	void Start () {
		ani.SetBool("start", false);
		go = null;
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void SetOnenable(){
		go = null;
		ani.gameObject.SetActive(true);
		ani.SetBool("start",false);
	}

	void OnTriggerEnter(Collider col)
	{
		if( col.gameObject.layer == Layer.DRIVER)
		{
			ani.SetBool("start",true);
			isstart = true;
		}
	}

	public void OnShowHuoxing( string s ){
		// Before the trigger has fired, these callbacks do nothing.
		if( isstart ){
			go = Instantiate(huoxing)as GameObject ;
			go.transform.parent = huoxingPos;
			go.transform.localPosition = Vector3.zero;
		}
	}

	public void OnShowLihua( string s ){
		if( isstart ){
            // The model is shown again by SetOnenable or SetOndisable.
            ani.gameObject.SetActive(false);
            go = Instantiate(lipao) as GameObject;
            go.transform.parent = lipaoPos;
            go.transform.localPosition = Vector3.zero;
		}
	}

	void OnDisable() {
		ani.SetBool("start" , false);
		if( go )
			Destroy( go );
		isstart = false;
	}

	public void SetOndisable(){
		// Drops the reference without destroying the object it pointed to.
		go = null;
		ani.gameObject.SetActive(true);
		ani.SetBool("start" , false);
		isstart = false;
	}
}
