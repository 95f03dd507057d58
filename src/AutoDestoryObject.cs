using UnityEngine;

public class AutoDestoryObject : MonoBehaviour {


    private float _curTime = 0;
    [SerializeField]
    public float autoDestoryTime = 2f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        // Destroys itself after autoDestoryTime seconds of scaled time, 2 by default. The timer is
        // not reset when re-enabled.
        _curTime += Time.deltaTime;
        if( _curTime >= autoDestoryTime )
        {
            Destroy(this.gameObject);
        }
	}
}
