using UnityEngine;

public class HomeDestoryTrigger : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {
		if(SimDriving.Instance!=null)
		{
			// Removed once the driver's z reaches this object's z.
			if( SimDriving.Position.z >= this.transform.position.z)
				Destroy(this.gameObject);
		}
	}
}
