/*
 * Holds a start and end instant and classifies a moment as before, inside or after that window,
 * with spans measured from the start and left until the end.
 */
using UnityEngine;
using System;
using Game;

public class ActivityTime{
	DateTime startTime;
	DateTime endTime;
	
    public ActivityTime()
    {

    }

    /// <summary>
    /// Arguments are seconds from DateTime's year-one origin. The cast truncates before multiplying
    /// by 10,000,000 ticks per second, so 2.9 gives 2 seconds. An eTime of 0 makes the window
    /// open-ended.
    /// </summary>
    public static ActivityTime Create(double sTime, double eTime = 0)
    {
        ActivityTime time = new ActivityTime();
        time.startTime = new DateTime((long)sTime*10000000);
        if (eTime == 0)
        {
            time.endTime = DateTime.MaxValue;
        }
        else
        {
            time.endTime = new DateTime((long)eTime*10000000);
        }
        return time;
    }

    public static ActivityTime Create(DateTime sTime, DateTime eTime)
    {
        ActivityTime time = new ActivityTime();
        time.startTime = sTime;
        time.endTime = eTime;
        
        return time;
    }

    public int GetActivityState()
    {
        return _GetActivityState(DateTime.Now);
    }

    public TimeSpan GetTimeSpan(DateTime time)
    {
        return time - startTime;    
    }

    public TimeSpan GetLeftTime(DateTime time)
    {
        // Open-ended windows report TimeSpan.MaxValue instead of subtracting from
        // DateTime.MaxValue.
        return endTime == DateTime.MaxValue ? TimeSpan.MaxValue : endTime - time;
    }

    /// <summary>
    /// Returns 1 after the end, -1 before the start and 0 otherwise, so both boundary instants
    /// count as inside.
    /// </summary>
    int _GetActivityState(DateTime dateTime)
    {
        if (dateTime > endTime)
            return 1;

        if (dateTime < startTime)
            return -1;

        return 0;
    }


    public int GetActivityState(DateTime dateTime)
    {
        return _GetActivityState(dateTime);
    }


    public override string ToString()
    {
        return startTime.ToString("yyyy-MM-dd-HH:mm:ss")+" --- "+endTime.ToString("yyyy-MM-dd-HH:mm:ss");
    }
}
