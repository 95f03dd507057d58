/*
 * Recentres the road on x = 0. Enabling it raises SceneGen's IsRoadSetMid flag. After the driver
 * enters the trigger, FixedUpdate slides the road clips and the driver toward x = 0 at 10 units
 * per second. It also updates the driver's lane index and static position and zeroes PrevEndPos.x.
 * Once the driver is within 0.01 of x = 0, the flag is cleared and the object destroys itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoadSetMid : MonoBehaviour {


    private bool IsTrigger = false;

    private List<RoadClip> roadlist;

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	
	}

    void OnEnable()
    {

        SceneGen.Instance.IsRoadSetMid = true;

    }

    void FixedUpdate()
    {
        if (IsTrigger)
        {
            foreach (var item in roadlist)
            {
                item.transform.position = Vector3.MoveTowards(item.transform.position, new Vector3(0, item.transform.position.y, item.transform.position.z), Time.deltaTime * 10);
            }
            SimDriving.Instance.mTrans.position = Vector3.MoveTowards(SimDriving.Instance.mTrans.position, new Vector3(0, SimDriving.Instance.mTrans.position.y, SimDriving.Instance.mTrans.position.z), Time.deltaTime * 10);

            SimDriving.Instance.CheckPosIdx();

            SimDriving.Instance.UpdateStaticPosition(SimDriving.Instance.mTrans.position, true);

            SceneGen.Instance.PrevEndPos = new Vector3(0, SceneGen.Instance.PrevEndPos.y, SceneGen.Instance.PrevEndPos.z);
        }

        // This runs even before the trigger fires, so the object also removes itself if the driver
        // is already centred.
        if (Mathf.Abs(SimDriving.Instance.mTrans.position.x) <= 0.01f)
        {

            IsTrigger = false;
            SceneGen.Instance.IsRoadSetMid = false;
            Destroy(this.gameObject);
            
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.layer == Layer.DRIVER)
        {

            IsTrigger = true;
            // roadlist is filled only here, and FixedUpdate reads it only while IsTrigger is set.
            roadlist = SceneGen.Instance.GetRoadClips();
        }
    }


    void OnDisable()
    {

        SceneGen.Instance.IsRoadSetMid = false;

    }


}
