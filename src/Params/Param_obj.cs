using System;
using UnityEngine;

namespace Params
{
	/// <summary>
	/// A param holding any value: an int or enum answers GetInt, a bool GetBool, an Action GetDel,
	/// and the other getters answer their kind when the value is of it.
	/// </summary>
	public class Param_obj : AbsParam<object>
	{
		public Param_obj(object t) : base(t) { }

		public override int GetInt()
		{
			if (mVal is int)
			{
				return (int)mVal;
			}
			if (mVal is Enum)
			{
				return Convert.ToInt32(mVal);
			}
			return 0;
		}

		public override bool GetBool()
		{
			return mVal is bool ? (bool)mVal : false;
		}

		public override Action GetDel()
		{
			return mVal as Action;
		}

		public override WWW GetWWW()
		{
			return mVal as WWW;
		}

		public override Int_Int GetInt_Int()
		{
			return mVal as Int_Int;
		}

		public override Action<T0> GetDel_T<T0>()
		{
			return mVal as Action<T0>;
		}
	}
}
