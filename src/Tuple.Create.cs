/// <summary>
/// Builds a Tuple with the types taken from the values.
/// </summary>
public static class Tuple
{
    public static Tuple<T1, T2> Create<T1, T2>(T1 val1, T2 val2)
    {
        return new Tuple<T1, T2>(val1, val2);
    }
}
