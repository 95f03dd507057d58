/*
 * When a driver-layer collider enters, it flags both the boss and the driver as about to
 * accelerate and hands its AttackTime to the driver.
 */
using UnityEngine;

public class Accelerator_boss : MonoBehaviour
{	
	public float AttackTime = 3f;
	
	void Start ()
	{
	
	}

	void Update ()
	{
	
	}
	
	void OnTriggerEnter(Collider col)
	{
		if( col.gameObject.layer == Layer.DRIVER)
		{
			Boss.Instance.IsBeforeAccelerate = true ;
			SimDriving.Instance.BossAttackTime = AttackTime ;
			SimDriving.Instance.IsBeforeAccelerate = true ;			
		}
	}
}
