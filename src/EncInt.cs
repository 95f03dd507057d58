using System;

/// <summary>
/// An int kept in memory masked with a random key, so a memory scanner does not find the plain
/// value. A default EncInt is 0.
/// </summary>
public struct EncInt
{
    static readonly Random s_rand = new Random();

    readonly int mKey;
    readonly int mValue;

    EncInt(int value)
    {
        lock (s_rand)
        {
            mKey = s_rand.Next(int.MinValue, int.MaxValue);
        }
        mValue = value ^ mKey;
    }

    public static explicit operator EncInt(int value)
    {
        return new EncInt(value);
    }

    public static explicit operator int(EncInt e)
    {
        return e.mValue ^ e.mKey;
    }

    public override string ToString()
    {
        return ((int)this).ToString();
    }
}
