/// <summary>
/// A read-only view of an array; IsNull tells whether there is an array behind it.
/// </summary>
public class ReadOnlyArr<T>
{
    private readonly T[] mArr;

    public ReadOnlyArr(T[] arr)
    {
        mArr = arr;
    }

    public bool IsNull
    {
        get { return mArr == null; }
    }

    public int Length
    {
        get { return mArr == null ? 0 : mArr.Length; }
    }

    public T this[int index]
    {
        get { return mArr[index]; }
    }
}
