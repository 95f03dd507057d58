/*
 * Wraps values as Param objects, and the argument's static type picks the overload and so the
 * Param subclass.
 */
using System;
using UnityEngine;

namespace Params
{
	/// <summary>
	/// Wraps a value as a Param.
	/// </summary>
	public static class Factory
	{
		public static Param Create(object val)
		{
			return new Param_obj(val);
		}

		/// <summary>
		/// A plain Action goes into Param_obj, whose GetDel casts it back.
		/// </summary>
		public static Param Create(Action del)
		{
			return new Param_obj(del);
		}

		public static Param Create<T>(Action<T> del)
		{
			return new Param_del<T>(del);
		}

		public static Param Create(WWW www)
		{
			return new Param_WWW(www);
		}

		public static Param Create(Int_Int val)
		{
			return new Parem_Int_Int(val);
		}
	}
}
