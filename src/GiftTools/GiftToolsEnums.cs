/*
 * Two enums: gift kinds numbered from 1, and a tool state list.
 */
namespace GiftTools
{
	public enum GiftType
	{
		NewPlayer = 1,
		SaleJewel1 = 2,
		SaleJewel2 = 3,
		SaleJewel3 = 4
	}

	public enum State
	{
		None,
		NoData,
		NotSelectVersion,
		ViewState,
		Editing,
		Loadding
	}
}
