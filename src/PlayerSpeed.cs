/*
 * Tracks how long play has run and picks a speed. When the timed speed config is on, the speed
 * comes from the last schedule entry whose start time has passed; otherwise it is the current road
 * clip's speed.
 */
using UnityEngine;
using System.Collections.Generic;

class PlayerSpeed
{
    float timer;
    public PlayerSpeed()
    {
    }
    public void UpdateTimer()
    {
        timer += Time.deltaTime;

        if (SysConfig.Instance.SpeedTimeConfig.Effective)
        {
            SimDriving.Instance.CheckNewSpeed();
        }
    }
    public void Reset()
    {
        timer = 0;
    }
    public float GetCurrentSpeed()
    {
        float speed = SimDriving.Instance.GetCurrentSpeed();

        if (SysConfig.Instance.SpeedTimeConfig.Effective)
        {
            List<SpeedTimeConfig.SpeedTime> listSpeedTime = SysConfig.Instance.SpeedTimeConfig.listSpeedTime;
            // An empty schedule, or a time before the first entry starts, gives the configured
            // initial speed.
            if (listSpeedTime.Count == 0 || timer < SysConfig.Instance.SpeedTimeConfig.listSpeedTime[0].TimeStart)
            {
                return SysConfig.Instance.SpeedTimeConfig.InitSpeed;
            }
            // The early break relies on entries being sorted by start time. For example, with
            // starts 0, 10 and 20 and a timer of 15, the second entry's speed is kept and the loop
            // stops at 20.
            foreach (SpeedTimeConfig.SpeedTime config in SysConfig.Instance.SpeedTimeConfig.listSpeedTime)
            {
                if (timer >= config.TimeStart)
                {
                    speed = config.Speed;
                }
                else
                {
                    break;
                }
            }
        }
        else
        {
            speed = SceneGen.Instance.GetCurrentRoadClipSpeed();
        }

        return speed;
    }
}
