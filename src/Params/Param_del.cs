/*
 * Wraps an Action<T>; GetDel_T gives null unless it is an Action<T0>.
 */
using System;

namespace Params
{
	public class Param_del<T> : AbsParam<Action<T>>
	{
		public Param_del(Action<T> t) : base(t) { }
		public override Action<T0> GetDel_T<T0>()
		{
			return (object)mVal as Action<T0>;
		}
	}
}
