using System;
using UnityEngine;

namespace Params
{
	/// <summary>
	/// A value handed to a window, dialog or callback. Each getter answers the default of its type
	/// unless the param holds a value of that kind.
	/// </summary>
	public class Param
	{
		public virtual object Getobject()
		{
			return null;
		}

		public virtual int GetInt()
		{
			return 0;
		}

		public virtual bool GetBool()
		{
			return false;
		}

		public virtual Action GetDel()
		{
			return null;
		}

		public virtual WWW GetWWW()
		{
			return null;
		}

		public virtual Int_Int GetInt_Int()
		{
			return null;
		}

		public virtual Action<T0> GetDel_T<T0>()
		{
			return null;
		}
	}
}
