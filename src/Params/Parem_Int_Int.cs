/*
 * Wraps an Int_Int value; GetInt_Int returns it unchanged.
 */
namespace Params
{
	public class Parem_Int_Int : AbsParam<Int_Int>
	{
		public Parem_Int_Int(Int_Int t) : base(t) { }

		public override Int_Int GetInt_Int()
		{
			return mVal;
		}
	}
}
