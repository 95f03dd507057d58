/*
 * Counts a period either up from zero or down from the full period each frame, and calls an
 * optional callback when the end is reached. It also reports progress and time left, and
 * SkillTimer adds a reference to a skill.
 */
using System;
using UnityEngine;


public class Timer
{

    private bool working;
    Action onFinish;
    bool increase = true;//increase timer, or decrease
    public Timer(float _period, Action _cb = null, bool _increase = true)
    {
        this.period = _period;
        this.onFinish = _cb;
        this.increase = _increase;
        this.Restart();
    }

    public float period { get; private set; }

    /// <summary>
    /// 已伤逝
    /// </summary>
    /// <value>The timer.</value>
    public float timer { get; private set; }


    public void Restart()
    {
        this.working = true;
        timer = increase ? 0 : period;
    }


    /// <summary>
    /// 0-1 , 已伤逝 / 总时长
    /// </summary>
    public float ratio { get { return Mathf.Clamp01(this.timer / this.period); } }


    public bool IsFinished()
    {
        // A countdown is finished once its ratio falls to 0, and a count-up once its ratio reaches
        // 1.
        return increase ? (ratio >= 1) : (ratio <= 0);
    }

    public void Terminate()
    {
        // Snaps the timer to its end value and clears working, so Update stops calling this until
        // Restart is called.
        timer = increase ? period : 0;
        this.working = false;

        //callback
        if (null != this.onFinish)
            onFinish();
        return;
    }

    public void Update()
    {
        if (!this.working) { return; }
        if (this.increase)
        {
            this.timer += Time.deltaTime;
            if (timer >= period)
                Terminate();
        }
        else
        {
            this.timer -= Time.deltaTime;
            if (timer <= 0)
                Terminate();
        }
    }

    /// <summary>
    /// A count-up with period 5 at timer 2 gives 3, while a countdown's timer already holds the
    /// time left.
    /// </summary>
    public float leftTime
    {
        get
        {
            if (increase)
            {
                return period - timer;
            }
            else
            {
                return timer;
            }
        }
    }
}

public class SkillTimer : Timer
{
    SkillInfo refSkill;

    public SkillTimer(SkillInfo _refSkill, float _period, System.Action _cb = null, bool _increase =true) : base(_period, _cb, _increase)
    {
        this.refSkill = _refSkill;
    }

    public SkillInfo Skill { get { return this.refSkill; } }
}
