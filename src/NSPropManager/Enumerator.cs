/*
 * Adapts an enumerator of int keys with uint stored values into one yielding int values, decoding
 * each value through IntEncrptSystem.Instance.GetRealValue when Current is read, while MoveNext
 * and Reset forward to the wrapped enumerator.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace NSPropManager
{
	public class Enumerator : IEnumerator ,System.IDisposable, IEnumerator<KeyValuePair<int, int>>
	{
		
		IEnumerator<KeyValuePair<int, uint>> mIt;

		public Enumerator(IEnumerator<KeyValuePair<int, uint>> it)
		{
			mIt = it as IEnumerator<KeyValuePair<int, uint>>;
		}

		#region IEnumerator implementation

		Object IEnumerator.Current {get{return this.Current;}}

		public Boolean MoveNext()
		{
			return ((IEnumerator)mIt).MoveNext();
		}
		
		public void Reset()
		{
			((IEnumerator)mIt).Reset();
		}

		#endregion
		#region IDisposable implementation

		public void Dispose()
		{
		}

		#endregion
		#region IEnumerator[KeyValuePair[int,int]] implementation

		public KeyValuePair<int, int> Current 
		{
			get 
			{
				KeyValuePair<int, uint> KVP = mIt.Current;
				// Decoding runs on every read of Current rather than once per step, so reading
				// Current twice decodes twice; the key passes through unchanged.
				return new KeyValuePair<int, int>(KVP.Key, IntEncrptSystem.Instance.GetRealValue(mIt.Current.Value));
			}
		}

		#endregion
	}
}
