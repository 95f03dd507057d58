/*
 * Starts SimDriving's cobweb death coroutine when a collider on the driver layer enters this
 * trigger.
 */
using UnityEngine;

public class CobWebAttack : MonoBehaviour {
	
	void Start () {
	
	}
	
	void Update () {
	
	}

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.layer == Layer.DRIVER)
        {
            StartCoroutine(SimDriving.Instance.CobWebDie());
        }
    }
}
