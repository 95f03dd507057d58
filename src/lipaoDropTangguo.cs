/*
 * On enable, waits 0.1 seconds, then places ten dropping items of kind 1 at a point 3 units above
 * and 10 units ahead of this object. It destroys itself 5 seconds later, and disabling destroys it
 * at once.
 */
using UnityEngine;
using System.Collections;

public class lipaoDropTangguo : MonoBehaviour {

    private int dropCount = 10;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnEnable()
    {
		StartCoroutine(DropTangguo());
    }

    public IEnumerator DropTangguo()
    {
        yield return new WaitForSeconds(0.1f);
		for(int i = 0 ; i < dropCount ; i++)
		{
            int dropItem = 1;
			if( dropItem > 0)
			{
                SceneGen.Instance.PlaceDroppingItem(transform.position + Vector3.up * 3f +Vector3.forward*10f, dropItem, true);
			}
		}
		// 释放完金砖后5s去掉本身       

        yield return new WaitForSeconds(5f);
        Destroy(this.gameObject);
    }

    void OnDisable()
    {
        Destroy(this.gameObject);
    }
}
