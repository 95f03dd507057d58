/// <summary>
/// A price that rises with each use: the n-th use pays the n-th price of the list, and uses past
/// the end pay the last one. Reset starts counting again.
/// </summary>
public class PriceControl
{
	private BasePrice[] prices;
	private int used;

	public static PriceControl Create(BasePrice[] prices)
	{
		PriceControl control = new PriceControl();
		control.prices = prices;
		return control;
	}

	/// <summary>
	/// Null when the list is empty.
	/// </summary>
	public BasePrice getPrice()
	{
		if (prices == null || prices.Length == 0)
		{
			return null;
		}
		return prices[used < prices.Length ? used : prices.Length - 1];
	}

	public void UseIt()
	{
		used++;
	}

	public void Reset(int uses)
	{
		used = uses;
	}
}
