/*
 * Fixed gift pack data. Visit hands the pack itself to the checker, so the checker's PackItem
 * overload runs.
 */
using NSGiftSystem;

/// <summary>
/// 礼包道具
/// </summary>
public class PackItem : IPackItem
{
    public bool Visit(IPackChacker checker)
    {
        return checker.Visit(this);
    }

    public int id { get; set; }

    public string name { set; get; }

    public PackType type { set; get; }

    public bool repeat { set; get; }

    public BasePrice price { set; get; }

    public string primePrice { set; get; }

    public bool line { set; get; }

    public string salePrice { set; get; }

    public BaseItem[] items { set; get; }
}
