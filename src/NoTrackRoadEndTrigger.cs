/*
 * Watches the driving car's z position, and once it reaches this trigger's z, shows the car and
 * removes the trigger.
 */
using UnityEngine;

/// <summary>
/// 终点点碰撞器
/// </summary>
public class NoTrackRoadEndTrigger : MonoBehaviour
{   
    Vector3 roadEndPos=Vector3.zero;
    bool Triggered = false;

    void Start()
    {
    }

    void Update()
    {
        if(Triggered == false && SimDriving.Instance)
        {
            if(SimDriving.Position.z>=this.transform.position.z)
		    {
				Triggered = true;
            }
        }
        // This runs in the same frame the flag is set, so ShowCar fires at once.
        if(Triggered == true && SimDriving.Instance )
        {
            SimDriving.Instance.ShowCar();
            Destroy(gameObject);
        }
    }
}
