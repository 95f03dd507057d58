/*
 * Counts a time down as the caller passes frame deltas to Decrease, and fires the callback once
 * when it reaches zero or below.
 */
using System;

/// <summary>
/// 相当于计时器的功能，
/// 由外部根据每帧流逝时间调用Decrease
/// 降低至0则触发回调
/// </summary>
public class LeftTimeObject
{
    bool finish = false;

    Action mCb;

    public LeftTimeObject(float lTime, Action cb)
    {
        this.mLeftTime = lTime;
        mCb = cb;
    }

    public float mLeftTime { get; protected set; }


    public void Decrease(float deltaTime)
    {
        if (finish)
            return;

        mLeftTime -= deltaTime;
        if (mLeftTime <= 0f)
        {
            finish = true;
            mCb();
        }
    }
}
