/// <summary>
/// A pair of ints, such as an id and a count.
/// </summary>
[System.Serializable]
public class Int_Int
{
    public int i1;
    public int i2;

    public Int_Int() { }

    public Int_Int(int i1, int i2)
    {
        this.i1 = i1;
        this.i2 = i2;
    }
}
