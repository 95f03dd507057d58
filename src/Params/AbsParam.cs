namespace Params
{
	/// <summary>
	/// A param holding one value of type T; Getobject answers it.
	/// </summary>
	public abstract class AbsParam<T> : Param
	{
		protected T mVal;

		public AbsParam(T t)
		{
			mVal = t;
		}

		public override object Getobject()
		{
			return mVal;
		}
	}
}
