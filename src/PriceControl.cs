/// <summary>
/// A price that rises with each use: the nth use costs the nth price of the list, and once the
/// list is used up its last price stays. Reset goes back to a given step.
/// </summary>
public class PriceControl
{
	BasePrice[] prices;
	int step;

	public static PriceControl Create(BasePrice[] prices)
	{
		PriceControl control = new PriceControl();
		control.prices = prices;
		return control;
	}

	/// <summary>
	/// The price of the next use; null when there are no prices.
	/// </summary>
	public BasePrice getPrice()
	{
		if (prices == null || prices.Length == 0)
		{
			return null;
		}
		return prices[step < prices.Length ? step : prices.Length - 1];
	}

	public void UseIt()
	{
		step++;
	}

	public void Reset(int toStep)
	{
		step = toStep;
	}
}
