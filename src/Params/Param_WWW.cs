/*
 * Wraps a Unity WWW request; GetWWW returns it unchanged.
 */
using UnityEngine;
namespace Params
{
	public class Param_WWW : AbsParam<WWW>
	{
		public Param_WWW(WWW t) : base(t) { }

		public override WWW GetWWW()
		{
			return mVal;
		}
	}
}
