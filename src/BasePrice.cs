using System;

/// <summary>
/// A price: what is paid (PriceType) and how much. None is the price of what costs nothing.
/// </summary>
[Serializable]
public class BasePrice
{
    public static readonly BasePrice None = new BasePrice(PriceType.None, 0);

    public PriceType priceType { get; private set; }
    public int val { get; private set; }

    private BasePrice(PriceType priceType, int val)
    {
        this.priceType = priceType;
        this.val = val;
    }

    public static BasePrice Create(PriceType priceType, int val)
    {
        return new BasePrice(priceType, val);
    }
}
