using UnityEngine;

public class MainUIGift : MonoBehaviour
{

	// Use this for initialization
	void Start ()
    {
        // Removes its own GameObject on the first frame, so nothing on it outlives Start.
        Destroy(this.gameObject);
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
