/// <summary>
/// A list of items given together (a row of the ItemList table).
/// </summary>
public class ItemArray
{
	public BaseItem[] itemArr;
}
